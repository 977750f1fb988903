/*
 * Makes the NavMeshAgent wander: whenever it has no path during a physics step, it picks a random
 * point within Radius, snaps it to the NavMesh and heads there.
 */
using UnityEngine;
using UnityEngine.AI;

public class bl_RandomBot : MonoBehaviour
{
    [SerializeField] private float Radius = 50;
    private NavMeshAgent m_Agent = null;

    NavMeshAgent Agent
    {
        get
        {
            if (m_Agent == null)
            {
                m_Agent = GetComponent<NavMeshAgent>();
            }
            return m_Agent;
        }
    }

    private void FixedUpdate()
    {
        if (!Agent.hasPath)
        {
            RandomBot();
        }
    }

    private void RandomBot()
    {
        var NewPos = Random.insideUnitSphere * Radius;

        NewPos += transform.position;

        NavMeshHit hit;
        // The snap searches up to 75 units, in area mask 1 only.
        NavMesh.SamplePosition(NewPos, out hit, 75f, 1);
        Vector3 finalPosition = hit.position;
        Agent.SetDestination(finalPosition);

    }
}
