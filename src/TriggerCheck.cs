using UnityEngine;

/// <summary>
/// Sits on a farmland's trigger area: PerformFunction is true while a vehicle is inside it and
/// false once it has left.
/// </summary>
public class TriggerCheck : MonoBehaviour
{
    public bool PerformFunction;

    void OnTriggerEnter(Collider other)
    {
        if (other.GetComponentInParent<RCCCarControllerV2>())
        {
            PerformFunction = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.GetComponentInParent<RCCCarControllerV2>())
        {
            PerformFunction = false;
        }
    }
}
