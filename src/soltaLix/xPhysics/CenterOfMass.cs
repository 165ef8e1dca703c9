/*
 * Puts the centre of mass of the Rigidbody on this object or a parent at this object's local
 * position, on enable and at start.
 */
namespace soltaLix.xPhysics {
    using UnityEngine;

    public class CenterOfMass : MonoBehaviour {
        void OnEnable() {
            Set();
        }

        void Start() {
            Set();
        }

        public void Set() {
            transform.GetComponentInParent<Rigidbody>().centerOfMass = transform.localPosition;
        }
    }
}
