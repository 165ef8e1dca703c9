/*
 * Each physics step, stores the target's velocity expressed in this object's local axes,
 * multiplied by 3.77.
 */
using UnityEngine;

namespace soltaLix
{
    public class xRigidBody : MonoBehaviour
    {
        public Rigidbody target;

        [HideInInspector]
        public Vector3 localVelocity;

        void FixedUpdate()
        {
            localVelocity = transform.InverseTransformDirection(target.velocity) * 3.77f;
        }
    }
}
