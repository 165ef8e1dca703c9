/*
 * Moves the singleton's transform by the negated offset, in local space.
 */
using UnityEngine;

namespace soltaLix {
    public class MnSpace : Singleton<MnSpace> {
        public void Reposition(Vector3 value) {
            transform.Translate(-value);
        }
    }
}
