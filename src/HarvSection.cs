using UnityEngine;

/// <summary>
/// Spawns one trail behind the parent vehicle each time it starts driving forward while harvesting,
/// and detaches it when that stops.
/// </summary>
public class HarvSection : MonoBehaviour {

	public GameObject Parent;

	bool canSpawnTrail;

	GameObject trail;

	public GameObject TheTrail;

	TriggerCheckHarvester harvesterTrigger;

	Gamemanager Gman;

	// Use this for initialization
	void Start () {
		canSpawnTrail = true;
		harvesterTrigger = FindObjectOfType<TriggerCheckHarvester> ();
		Gman = FindObjectOfType<Gamemanager> ();
	}

	// Update is called once per frame
	void Update () {

		// canSpawnTrail gates the spawn to once per forward run; without it a new trail would be
		// instantiated every frame.
		if (Parent.GetComponent<RCCCarControllerV2> ().speed > 1 && !Parent.GetComponent<RCCCarControllerV2> ().reverseGear && canSpawnTrail == true && harvesterTrigger.HarvesterInside == true && Gman.HarvestCount == 1) {
			trail = Instantiate (TheTrail, Parent.transform);
			trail.GetComponent<TrailRenderer> ().enabled = true;
			// Local offset and rotation place the trail at the rear of the parent.
			trail.transform.localPosition = new Vector3 (-0.134f, 0.0796f, -4.009f);
			trail.transform.localEulerAngles = new Vector3 (90, 180, 0);

			canSpawnTrail = false;
		}

		// Detaching leaves the finished trail in the world, and resetting canSpawnTrail lets the next
		// forward run start a new one.
		if (Parent.GetComponent<RCCCarControllerV2> ().reverseGear == true || Parent.GetComponent<RCCCarControllerV2> ().speed < 1 || Gman.HarvestCount == 0) {
			canSpawnTrail = true;
			if (trail != null) {
				trail.transform.parent = null;
			}

		}



	}
}
