/*
 * Fires UnityEvents for trigger colliders matched by name, or else by tag, and keeps a count so
 * onExit waits until every match has left.
 */
namespace soltaLix.Events {
    using UnityEngine;
    using UnityEngine.Events;

    public class EventOnPhysics : MonoBehaviour {
        public string otherName = "null";
        public string otherTag = "null";
        public UnityEvent onEnter;
        public UnityEvent onExit;
        private int count = 0;

        void OnTriggerEnter(Collider other) {
            if (other.name == otherName) {
                OnEnter();
            } else if (other.tag == otherTag) {
                OnEnter();
            }
        }

        void OnTriggerExit(Collider other) {
            if (other.name == otherName) {
                OnExit();
            } else if (other.tag == otherTag) {
                OnExit();
            }
        }

        /// <summary>
        /// onEnter runs on every matching entry; two entries then one exit leave count at 1, so
        /// onExit fires only after the second exit.
        /// </summary>
        void OnEnter() {
            count++;
            if (count < 1) {
                return;
            }
            onEnter.Invoke();
        }

        void OnExit() {
            count--;
            if (count > 0) {
                return;
            }
            onExit.Invoke();
        }
    }
}
