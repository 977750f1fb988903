// Stand-in for the Unity engine's physics and navigation (not the engine): axis-aligned box
// colliders, rays, triggers, rigidbodies that move by their velocity, wheels that find the ground
// below them, and a navigation mesh made of the tops of the static colliders.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool isTrigger;

        public abstract Bounds bounds { get; }
    }

    /// <summary>Its box stays aligned with the world axes, whatever the rotation.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            // Ignores the transform's scale, which Unity multiplies into the box size; only the
            // position and center place the box.
            get { return new Bounds(transform.position + center, size); }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        void FixedUpdate()
        {
            // Velocity is only integrated: no gravity, drag or contact response, whereas Unity's
            // rigidbody falls under gravity by default.
            transform.position += velocity * Time.deltaTime;
        }
    }

    public class PhysicMaterial : Object
    {
        public float staticFriction;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public Collider collider;
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        /// <summary>The nearest collider the ray enters; one that holds the origin is not met.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            Vector3 dir = direction.normalized;
            float nearest = maxDistance;
            foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
            {
                Bounds b = c.bounds;
                float enter = 0, exit = float.MaxValue;
                Vector3 normal = Vector3.zero;
                for (int i = 0; i < 3; i++)
                {
                    if (System.Math.Abs(dir[i]) < 1e-6f)
                    {
                        if (origin[i] < b.min[i] || origin[i] > b.max[i])
                            exit = -1;
                        continue;
                    }
                    float t1 = (b.min[i] - origin[i]) / dir[i], t2 = (b.max[i] - origin[i]) / dir[i];
                    if (System.Math.Min(t1, t2) > enter)
                    {
                        enter = System.Math.Min(t1, t2);
                        normal = Vector3.zero;
                        normal[i] = dir[i] > 0 ? -1 : 1;
                    }
                    exit = System.Math.Min(exit, System.Math.Max(t1, t2));
                }
                if (enter > 0 && enter <= exit && enter <= nearest)
                {
                    nearest = enter;
                    hit = new RaycastHit { point = origin + dir * enter, normal = normal, collider = c };
                }
            }
            return hit.collider != null;
        }

        /// <summary>OnTriggerEnter / OnTriggerExit where a trigger and another collider start or stop overlapping.</summary>
        internal static void Step()
        {
            Collider[] all = (Collider[])Object.FindObjectsOfType(typeof(Collider));
            // Any trigger overlapping any collider counts, with no rigidbody needed; Unity sends
            // trigger messages only when at least one of the pair has a rigidbody.
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>(
                from t in all where t.isTrigger from o in all where o != t && t.bounds.Intersects(o.bounds) select (t, o));
            Tell(now.Except(contacts), "OnTriggerEnter");
            Tell(contacts.Except(now), "OnTriggerExit");
            contacts = now;
        }

        static void Tell(IEnumerable<(Collider trigger, Collider other)> pairs, string message)
        {
            foreach (var p in pairs.ToList())
            {
                p.trigger.gameObject.SendMessage(message, p.other);
                if (!p.other.isTrigger)
                    p.other.gameObject.SendMessage(message, p.trigger);
            }
        }
    }

    public struct WheelFrictionCurve
    {
        public float stiffness;
        public float asymptoteValue;
    }

    public struct WheelHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float forwardSlip;
        public float sidewaysSlip;
    }

    public class WheelCollider : Component
    {
        public float radius = 0.5f;
        public WheelFrictionCurve forwardFriction = new WheelFrictionCurve { stiffness = 1, asymptoteValue = 0.5f };
        public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { stiffness = 1, asymptoteValue = 0.75f };
        float forwardSpeed;
        float forwardSlip;
        int step = -1;

        /// <summary>
        /// Grounded where a collider lies below the wheel within its radius. Sideways slip is the
        /// car's speed across the wheel, forward slip its change of speed along it over the last step.
        /// </summary>
        public bool GetGroundHit(out WheelHit hit)
        {
            hit = new WheelHit();
            RaycastHit ground;
            // Reaches down only the wheel radius from the wheel's position; Unity's wheel also
            // reaches over its suspension distance.
            if (!Physics.Raycast(transform.position, Vector3.down, out ground, radius))
                return false;
            Vector3 velocity = GetComponentInParent<Rigidbody>().velocity;
            if (step != Time.frameCount)
            {
                step = Time.frameCount;
                forwardSlip = Vector3.Dot(velocity, transform.forward) - forwardSpeed;
                forwardSpeed += forwardSlip;
            }
            hit.point = ground.point;
            hit.normal = ground.normal;
            hit.forwardSlip = forwardSlip;
            hit.sidewaysSlip = Vector3.Dot(velocity, transform.right);
            return true;
        }
    }
}

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public static class NavMesh
    {
        /// <summary>The nearest point, within maxDistance, on the top of a static collider.</summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            // areaMask is ignored, whereas Unity samples only the navigation areas the mask names.
            hit = new NavMeshHit();
            bool found = false;
            foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
            {
                if (c.isTrigger || c.GetComponentInParent<Rigidbody>())
                    continue;
                Bounds b = c.bounds;
                Vector3 top = new Vector3(System.Math.Clamp(sourcePosition.x, b.min.x, b.max.x), b.max.y, System.Math.Clamp(sourcePosition.z, b.min.z, b.max.z));
                if ((top - sourcePosition).magnitude <= maxDistance)
                {
                    maxDistance = (top - sourcePosition).magnitude;
                    hit.position = top;
                    found = true;
                }
            }
            return found;
        }
    }

    /// <summary>Walks straight to its destination at its speed; hasPath until it arrives.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3 destination;

        public bool hasPath { get; private set; }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        void Update()
        {
            if (!hasPath)
                return;
            Vector3 toGo = destination - transform.position;
            if (toGo.magnitude <= speed * Time.deltaTime)
            {
                transform.position = destination;
                hasPath = false;
            }
            else
                transform.position += toGo.normalized * speed * Time.deltaTime;
        }
    }
}
