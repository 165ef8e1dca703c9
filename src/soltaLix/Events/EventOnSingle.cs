/*
 * Relays Unity lifecycle messages to Inspector-assigned UnityEvents, plus a public OnCall that
 * other code or UI can use to raise onCall.
 */
namespace soltaLix.Events {
    using UnityEngine;
    using UnityEngine.Events;

    public class EventOnSingle : MonoBehaviour {
        public UnityEvent onAwake;
        public UnityEvent onEnable;
        public UnityEvent onStart;
        public UnityEvent onDisable;
        public UnityEvent onDestroy;
        public UnityEvent onCall;

        void Awake() {
            onAwake.Invoke();
        }

        /// <summary>
        /// On first activation this runs after onAwake and before onStart.
        /// </summary>
        void OnEnable() {
            onEnable.Invoke();
        }

        void Start() {
            onStart.Invoke();
        }

        void OnDisable() {
            onDisable.Invoke();
        }

        void OnDestroy() {
            onDestroy.Invoke();
        }

        public void OnCall() {
            onCall.Invoke();
        }
    }
}
