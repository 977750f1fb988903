/*
 * Casts a half-unit ray forward each frame. On hitting an object tagged Tractor, it reparents this
 * object's parent under Tractor, moves it to PlougherPosition, and sets its local rotation from
 * the saved Level value. This runs on every frame the ray keeps hitting, so the snap repeats while
 * contact lasts.
 */
using UnityEngine;

public class RaycasterForTractor : MonoBehaviour
{
    public GameObject Tractor;
    public Transform PlougherPosition;
    
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 forward = gameObject.transform.TransformDirection(Vector3.forward);
        Debug.DrawRay(gameObject.transform.position, forward * 3, Color.green);
        RaycastHit hit;
        if (Physics.Raycast(gameObject.transform.position, forward, out hit, .5f))
        {
            if (hit.collider.gameObject.tag == "Tractor")
            {
                gameObject.transform.parent.transform.parent = Tractor.transform;
                gameObject.transform.parent.transform.position = PlougherPosition.position;
                // Levels fall into groups spaced five apart, each group with its own local
                // rotation; any level outside these twelve keeps the rotation it already has.
                if (PlayerPrefs.GetInt("Level") == 3 || PlayerPrefs.GetInt("Level") == 8 || PlayerPrefs.GetInt("Level") == 13 || PlayerPrefs.GetInt("Level") == 18)
                {
                    gameObject.transform.parent.transform.localEulerAngles = new Vector3(4, 0, 0);

                }
                else if (PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 7 || PlayerPrefs.GetInt("Level") == 12 || PlayerPrefs.GetInt("Level") == 17)
                {
                    gameObject.transform.parent.transform.localEulerAngles = new Vector3(0, 90, 0);
                }
                else if (PlayerPrefs.GetInt("Level") == 1 || PlayerPrefs.GetInt("Level") == 6 || PlayerPrefs.GetInt("Level") == 11 || PlayerPrefs.GetInt("Level") == 16)
                {
                    gameObject.transform.parent.transform.localEulerAngles = new Vector3(280, 0, 90);
                }
            }
        }
    }
}
