/*
 * Drives one WheelCollider every physics step: it lays skidmarks through the scene's RCCSkidmarks
 * object when the wheel slips, and it sets friction stiffness from the parent car controller's
 * current ground material. Start caches the collider, controller, rigidbody, skidmarks object and
 * copies of both friction curves. FixedUpdate edits those copies and writes them back to the
 * collider. lastSkidmark carries the index returned by one AddSkidMark call into the next, and is
 * reset to -1 on any step that adds no mark.
 */
using UnityEngine;

public class RCCWheelCollider : MonoBehaviour
{
    private RCCCarControllerV2 carController;
    private Rigidbody carRigid;
    private float skidWidth = 0.25f;
    private RCCSkidmarks skidmarksController;
    private int lastSkidmark = -1;
    private WheelCollider wheelCollider;
    float slip;
    float axisSlipValue;
    /// <summary>
    /// WheelFrictionCurve is a struct, so these are copies; edits reach the wheel only through the
    /// assignments at the end of FixedUpdate.
    /// </summary>
    WheelFrictionCurve fFriction;
    WheelFrictionCurve sFriction;




    void Start()
    {
        // GetComponent stuff.
        wheelCollider = GetComponent<WheelCollider>();
        // GetComponentInParent also searches this object; a controller must exist, or the next
        // line throws.
        carController = GetComponentInParent<RCCCarControllerV2>();
        carRigid = carController.GetComponent<Rigidbody>();

        // Finding skidmarks.
        if (FindObjectOfType(typeof(RCCSkidmarks)))
        {
            skidmarksController = FindObjectOfType(typeof(RCCSkidmarks)) as RCCSkidmarks;
        }
        else
        { Debug.Log("No skidmarks object found. Skidmarks will not be drawn. Drag ''RCCSkidmarksManager'' from Prefabs folder, and drop on to your existing scene..."); }

        fFriction = wheelCollider.forwardFriction;
        sFriction = wheelCollider.sidewaysFriction;



    }

    void FixedUpdate()
    {
        // If there is skidmarksController presented, draw the skidmarks.
        if (skidmarksController)
        {
            WheelHit GroundHit;
            wheelCollider.GetGroundHit(out GroundHit);

            slip = Mathf.Abs(GroundHit.sidewaysSlip);

            axisSlipValue = Mathf.Abs(GroundHit.forwardSlip);

            if (slip > skidWidth || axisSlipValue > 0.5f)
            {
                // Moves the mark ahead by two steps of travel, e.g. 10 m/s with a 0.02 s step puts
                // it 0.4 m past the contact point.
                Vector3 skidPoint = GroundHit.point + 2f * carRigid.velocity * Time.deltaTime;

                if (carRigid.velocity.magnitude > 1.0f)
                {
                    // Intensity mixes both slips, e.g. sideways 0.5 and forward 1.0 give 0.25 +
                    // 0.4 = 0.65.
                    lastSkidmark = skidmarksController.AddSkidMark(skidPoint, GroundHit.normal, (slip / 2) + (axisSlipValue / 2.5f), lastSkidmark);
                }
                else
                {
                    lastSkidmark = -1;
                }
            }
            else
            {
                lastSkidmark = -1;
            }
        }




        WheelHit hit;

        if (wheelCollider.GetGroundHit(out hit))
        {
            if (carController._groundMaterial == RCCCarControllerV2.GroundMaterial.Asphalt && carController.asphaltPhysicsMaterial)
            {
                // Scales static friction into stiffness, e.g. 0.6 gives 0.9996.
                fFriction.stiffness = carController.asphaltPhysicsMaterial.staticFriction * 1.666f;
                sFriction.stiffness = carController.asphaltPhysicsMaterial.staticFriction * 1.666f;
            }

            else if (carController._groundMaterial == RCCCarControllerV2.GroundMaterial.Grass && carController.grassPhysicsMaterial)
            {
                fFriction.stiffness = carController.grassPhysicsMaterial.staticFriction * 1.666f;
                sFriction.stiffness = carController.grassPhysicsMaterial.staticFriction * 1.666f;
            }

            else if (carController._groundMaterial == RCCCarControllerV2.GroundMaterial.Sand && carController.sandPhysicsMaterial)
            {
                fFriction.stiffness = carController.sandPhysicsMaterial.staticFriction * 1.666f;
                sFriction.stiffness = carController.sandPhysicsMaterial.staticFriction * 1.666f;
            }
            else if (carController.asphaltPhysicsMaterial)
            {
                // Reached for any other ground material, or for a matched one with no physics
                // material; if asphalt is also missing, stiffness falls to 1.
                fFriction.stiffness = carController.asphaltPhysicsMaterial.staticFriction * 1.666f;
                sFriction.stiffness = carController.asphaltPhysicsMaterial.staticFriction * 1.666f;
            }
            else
            {
                fFriction.stiffness = 1.0000f;
                sFriction.stiffness = 1.0000f;
            }


            // Setting drift sideways curve, if drift mode is selected.
            if (carController._wheelTypeChoise == RCCCarControllerV2.WheelType.DRIFT)
            {
                if (wheelCollider == carController.FrontLeftWheelCollider || wheelCollider == carController.FrontRightWheelCollider)
                {
                    sFriction.asymptoteValue = 0.75f;
                }
                else
                {
                    // Asymptote values are written only in drift mode and never restored, so they
                    // persist in the cached curves.
                    fFriction.asymptoteValue = 1.0f;
                    sFriction.asymptoteValue = 0.65f;
                }

            }

            wheelCollider.forwardFriction = fFriction;
            wheelCollider.sidewaysFriction = sFriction;

        }
    }
}
