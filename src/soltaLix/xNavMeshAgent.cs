/*
 * Sends the target agent toward a transform's position as it is at the moment of the call, with
 * updatePosition off so the agent does not move its GameObject.
 */
using UnityEngine;
using UnityEngine.AI;

namespace soltaLix
{
    public class xNavMeshAgent : MonoBehaviour
    {
        public NavMeshAgent target;

        public void SetTarget(Transform value)
        {
            target.enabled = true;
            target.updatePosition = false;
            target.destination = value.position;
        }
    }
}
