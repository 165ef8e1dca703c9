/*
 * Eases the input value under key toward valueTarget in FixedUpdate and publishes each step to
 * MnInputTouch. Set restarts from the value MnInput currently reports for the key and re-enables
 * the component. When the value arrives within valueSnap, the component disables itself.
 */
using UnityEngine;

namespace soltaLix.xInput {
	public class InputTouchSmooth : MonoBehaviour {
        public string key;
		public float valueCurrent;

        public float valueTarget;
		[Header("Lerp")]
        public float valueSmooth = 2f;
        public float valueSnap = .01f;

        private void Awake() {
            Set(valueTarget);
        }

        private void FixedUpdate() {
            Smooth();
        }

        public void Set(float value) {
            // Starts from the value MnInput reports now, so a new move continues from wherever
            // another source left the key.
            valueCurrent = MnInput.KeyGetValue(key);
            valueTarget = value;
            enabled = true;
        }

        public void Add(float value) {
            // Adds to the target, not to the current value, so quick repeated calls stack.
            Set(valueTarget + value);
        }

        private void Smooth() {
            // Moves valueSmooth × MnTime.unscaledFixedDeltaTime per step. With 2 and a step of
            // 0.02 that is 0.04, so going from 0 to 1 takes about 25 steps.
            valueCurrent = Mathf.MoveTowards(valueCurrent, valueTarget, valueSmooth * MnTime.unscaledFixedDeltaTime);
            // Snapping to the exact target and disabling the component stops FixedUpdate until the
            // next Set.
            if (Mathf.Abs(valueTarget - valueCurrent) < valueSnap) {
                valueCurrent = valueTarget;
                enabled = false;
            }

            MnInputTouch.Set(key, valueCurrent);
        }
    }
}
