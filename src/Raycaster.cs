using UnityEngine;

/// <summary>
/// While the forward ray hits a "Trailer" within 10 units, the hose effect plays. After enough
/// contact time the grain pile appears.
/// </summary>
public class Raycaster : MonoBehaviour
{
    public GameObject HoseEffect;

    public GameObject Grains;
    bool offloading;

    public GameObject Hose;
    public GameObject GrainsOffload;
    GameObject Drop;
    bool showDropOnce = true;
    /// <summary>
    /// Seconds of trailer contact needed before grain shows. Only frames that hit the trailer
    /// before offloading starts count down.
    /// </summary>
    float secondsToGrain = 1;

    void Start()
    {
        HoseEffect.SetActive(false);
        // FindGameObjectWithTag only finds active objects, so "Drop" must be active when this
        // starts.
        Drop = GameObject.FindGameObjectWithTag("Drop");
        Grains.SetActive(false);
        offloading = false;
        GrainsOffload.SetActive(false);
        // Drop is hidden 5 seconds after start.
        Invoke("HideDrop", 5f);
    }

    private void Update()
    {
        // At exactly this scale, filling switches to offloading, which keeps the hose effect from
        // restarting.
        if (Grains.transform.localScale.y == .9573655f)
        {
            HoseEffect.SetActive(false);
            offloading = true;
            Hose.GetComponent<Animator>().SetBool("Drop", false);
            GrainsOffload.SetActive(true);
            Grains.SetActive(false);
            // This block runs every frame at that scale; showDropOnce re-enables Drop only once.
            if (showDropOnce)
            {
                Drop.SetActive(true);
                showDropOnce = false;
            }
        }
        Vector3 forward = gameObject.transform.TransformDirection(Vector3.forward);
        Debug.DrawRay(gameObject.transform.position, forward * 3, Color.green);
        RaycastHit hit;
        if (Physics.Raycast(gameObject.transform.position, forward, out hit, 10))
        {
            if (hit.collider.gameObject.tag == "Trailer")
            {
                print("JustHitTrailer");

                if (!offloading)
                {
                    HoseEffect.SetActive(true);
                    secondsToGrain -= Time.deltaTime;
                }
                if (secondsToGrain < 0 && !offloading)
                {
                    Grains.SetActive(true);
                }
            }

            else
            {
                HoseEffect.SetActive(false);
            }

        }

        else
        {
            print("nothitting");
            HoseEffect.SetActive(false);
        }
    }

    void HideDrop()
    {
        Drop.SetActive(false);
        
    }
}
