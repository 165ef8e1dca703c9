/*
 * Sends a NavMeshAgent toward a Transform: Destination stores it, applies updatePosition, enables
 * the agent and this component and raises onStart, after which FixedUpdate re-aims the agent at
 * the target's current position every step, so a moving target is followed.
 */
using UnityEngine;
using UnityEngine.AI;
using soltaLix.xEventClass;

namespace soltaLix {
    public class xNavMeshAgentDestination : MonoBehaviour {

        //=================
        public NavMeshAgent navMeshAgent;
        public Transform destination;
        public bool updatePosition;

        public EventUnity onStart, onArrive;

        //=================
        public void Destination(Transform value) {
            destination = value;
            navMeshAgent.updatePosition = updatePosition;

            navMeshAgent.enabled = true; enabled = true;
            onStart.Invoke();
        }

        //=================
        private void FixedUpdate() { navMeshAgent.destination = destination.position; }

        //=================
    }

}
