/*
 * Publishes a float under key to MnInputTouch, for example from UI events, and sends the stored
 * value again each time the component is enabled.
 */
using UnityEngine;

namespace soltaLix.xInput {
	public class InputTouch : MonoBehaviour {
        public string key;
		public float valueCurrent;

        private void OnEnable() {
            Set(valueCurrent);
        }

        public void Set(float value) {
            valueCurrent = value;
            MnInputTouch.Set(key, valueCurrent);
        }

        public void Add(float value) {
            // Accumulates onto the last value. For example, 0.5 followed by Add(0.25) sends 0.75.
            Set(valueCurrent + value);
        }
    }

}
