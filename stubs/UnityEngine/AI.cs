// Stand-in for UnityEngine.AI (engine): NavMeshAgent and NavMeshObstacle. There is no NavMesh here:
// the whole world is walkable and the path to the destination is the straight line. Each frame after
// Update an enabled agent moves toward its destination at its speed until within its stopping
// distance, turning toward its motion at its angular speed when updateRotation is on. With
// updatePosition off it moves only its simulated position (nextPosition) and leaves the transform
// alone.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour, IFrameUpdate
    {
        [SerializeField] private float m_Speed = 3.5f;
        [SerializeField] private float m_AngularSpeed = 120f;
        [SerializeField] private float m_StoppingDistance = 0f;

        private bool pathSet;
        private bool placed;
        private Vector3 simulated;
        private Vector3 target;
        private bool updatePositionField = true;

        public bool updateRotation { get; set; } = true;
        public bool isStopped { get; set; }

        /// <summary>Turning it back on moves the transform to the simulated position, as Unity does.</summary>
        public bool updatePosition
        {
            get { return updatePositionField; }
            set
            {
                if (value && !updatePositionField && placed) transform.position = simulated;
                updatePositionField = value;
            }
        }

        /// <summary>The agent's simulated position; the transform follows it while updatePosition is on.</summary>
        public Vector3 nextPosition
        {
            get { Place(); return simulated; }
            set { Place(); simulated = value; if (updatePositionField) transform.position = value; }
        }

        /// <summary>The last destination set, or the agent's own position before any.</summary>
        public Vector3 destination
        {
            get { Place(); return pathSet ? target : simulated; }
            set { SetDestination(value); }
        }

        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh.");
                return false;
            }
            Place();
            this.target = target;
            pathSet = true;
            return true;
        }

        private void Place()
        {
            if (placed) return;
            placed = true;
            simulated = transform.position;
        }

        void IFrameUpdate.FrameUpdate()
        {
            if (!isActiveAndEnabled) return;
            Place();
            // The agent stays with its transform while it drives it (something else may move it too).
            if (updatePositionField) simulated = transform.position;
            float dt = Time.deltaTime;
            if (!pathSet || isStopped || dt <= 0f) return;
            Vector3 to = target - simulated;
            float distance = to.magnitude;
            float step = Mathf.Min(m_Speed * dt, distance - m_StoppingDistance);
            if (step <= 0f) return;
            Vector3 direction = to / distance;
            simulated += direction * step;
            if (updatePositionField) transform.position = simulated;
            Vector3 flat = new Vector3(direction.x, 0f, direction.z);
            if (updateRotation && flat.sqrMagnitude > 1e-8f)
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(flat), m_AngularSpeed * dt);
        }
    }

    public class NavMeshObstacle : Behaviour { }
}
