/*
 * Holds an axis name; Awake and the public FixedUpdate have empty bodies, so each physics step
 * does nothing.
 */
using UnityEngine;

namespace soltaLix.UI.Binding {
    public class UpdateInputAxis : MonoBehaviour {

        //=================
        public string axisName;

        //=================
        void Awake() {}

        //=================
        public void FixedUpdate() {
        }

        //=================
    }

}
