/*
 * Each physics step pushes along up in proportion to the xRigidBody's local forward velocity times
 * liftingForce; the body is found on self or a parent.
 */
namespace soltaLix.xPhysics {
    using UnityEngine;

    public class AeroDynamic : MonoBehaviour {
        xRigidBody rigid;
        public bool isAbsolute;
        public float liftingForce;
        float force;

        void Awake() {
            rigid = GetComponent<xRigidBody>();
            if (!rigid)
                rigid = GetComponentInParent<xRigidBody>();
        }

        void FixedUpdate() {
            force = rigid.localVelocity.z;
            // z -10 with liftingForce 2 gives -20, or +20 when isAbsolute, so moving backward
            // lifts too.
            if (isAbsolute)
                force = Mathf.Abs(rigid.localVelocity.z);

            force *= liftingForce;

            rigid.target.AddForce(force * transform.up);
        }
    }
}
