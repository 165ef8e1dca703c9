/*
 * Stores the first awakened T in ins and destroys the GameObject of any later instance; overrides
 * must call base.Awake.
 */
using UnityEngine;

namespace soltaLix {
    public class Singleton<T> : MonoBehaviour where T : Component {
        public static T ins;
        protected virtual void Awake() {
            if (!ins) {
                ins = this as T;
            } else if (ins != this) {
                Debug.Log("Deleting: " + name);
                Destroy(gameObject);
            }
        }
    }
}
