/*
 * Holds an axis name; Awake, OnValueChanged and OnValueAdd all have empty bodies, so calling them
 * changes nothing.
 */
using UnityEngine;

namespace soltaLix.UI.Binding {
    public class SetInputAxis : MonoBehaviour {

        //=================
        public string axisName;

        //=================
        void Awake() {}

        //=================
        public void OnValueChanged(float value) {
        }

        //=================
        public void OnValueAdd(float value) {
        }

        //=================
    }

}
