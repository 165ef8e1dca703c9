/*
 * Checks target's velocity on each physics step and reports motion at once, but reports stationary
 * only after the speed stays at or below magnitude for longer than time. Each change of state goes
 * out through eventBool, then through eventTrue or eventFalse.
 */
using UnityEngine;
using soltaLix.xEventClass;

namespace soltaLix.OnEvent {
    public class OnRigidTransformStationary : MonoBehaviour {
        public xTransformBody target;
        public bool isStationary;
        private float timeCurrent;

        public float magnitude;
        public float time;
        public EventBool eventBool;
        public EventUnity eventTrue;
        public EventUnity eventFalse;

        private void Start () {
            SetStationary (isStationary);
        }

        private void FixedUpdate () {
            if (target.velocity.magnitude > magnitude) {
                timeCurrent = 0;
                SetStationary (false);
            } else {
                // The quiet time grows by one step per call and must pass time, not just reach it,
                // before the flip.
                timeCurrent += MnTime.fixedDeltaTime;
                if (timeCurrent > time)
                    SetStationary (true);
            }
        }

        void SetStationary (bool value) {
            // Events fire only when the state changes, so staying still or staying in motion sends
            // nothing more.
            if (isStationary == value)
                return;
            isStationary = value;
            eventBool.Invoke (isStationary);
            if (isStationary) {
                eventTrue.Invoke ();
            } else {
                eventFalse.Invoke ();
            }
        }
    }
}
