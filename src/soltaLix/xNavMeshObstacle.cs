/*
 * Holds a NavMeshObstacle reference and adds no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.AI;

namespace soltaLix
{
    public class xNavMeshObstacle : MonoBehaviour
    {
        public NavMeshObstacle target;

    }
}
