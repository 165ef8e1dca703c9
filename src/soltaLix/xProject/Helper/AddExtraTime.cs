/*
 * Provides an Add(int) method for event hookups; its body is empty, so calls have no effect.
 */
namespace soltaLix.xProject.Helper {
    using UnityEngine;

    public class AddExtraTime : MonoBehaviour {
        public void Add(int value) {
        }
    }
}
