// Stand-in for the car controller package that the RCC* scripts come from (not that package):
// the controller's state that the scripts read, a ring of skid marks without a mesh, and the
// car camera's target. Steering and engine forces are not rebuilt: the host sets the velocity.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public enum GroundMaterial { Asphalt, Grass, Sand }
    public enum WheelType { FWD, DRIFT }

    public GroundMaterial _groundMaterial;
    public WheelType _wheelTypeChoise;
    public PhysicMaterial asphaltPhysicsMaterial;
    public PhysicMaterial grassPhysicsMaterial;
    public PhysicMaterial sandPhysicsMaterial;
    public WheelCollider FrontLeftWheelCollider;
    public WheelCollider FrontRightWheelCollider;
    public bool useAccelerometerForSteer;
    public bool steeringWheelControl;

    /// <summary>Km/h, from the Rigidbody's velocity.</summary>
    public float speed
    {
        get { return GetComponent<Rigidbody>().velocity.magnitude * 3.6f; }
    }

    /// <summary>True while the car moves backwards.</summary>
    public bool reverseGear
    {
        get { return Vector3.Dot(GetComponent<Rigidbody>().velocity, transform.forward) < 0; }
    }
}

public class RCCSkidmarks : MonoBehaviour
{
    public class MarkSection
    {
        public Vector3 pos;
        public Vector3 normal;
        public float intensity;
        public int lastIndex;
    }

    public int maxMarks = 1024;
    public MarkSection[] skidmarks;
    int numMarks;

    /// <summary>Keeps the mark in the ring, continuing lastIndex (-1 for none), and returns its index.</summary>
    public int AddSkidMark(Vector3 pos, Vector3 normal, float intensity, int lastIndex)
    {
        if (skidmarks == null)
            skidmarks = new MarkSection[maxMarks];
        int index = numMarks++ % maxMarks;
        skidmarks[index] = new MarkSection { pos = pos, normal = normal, intensity = intensity, lastIndex = lastIndex };
        return index;
    }
}

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
    public float heightOffset;
}
