/*
 * Streams an input axis to onAxisUpdate while a press lasts: Update starts the press when the axis
 * meets the PressIf rule, forwards the value every frame, optionally as its absolute, and sends a
 * closing 0 on release.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace soltaLix.UI.Binding {
    public class UIBindingAxis : UIBinding {

        //=================
        public bool isAbsolute;
        public xEvent.EventFloat onAxisUpdate;

        //=================
        void Update() {
            // Only the front binding reacts; a covered binding ends its press with a final 0.
            if (!isFront) { if (pressed) { pressed = false; OnBindingRange(0); } return; }
            
            axisValue = Input.GetAxis(axisName);
            if (!pressed) {
                // Down starts on any non-zero value, Greater only on a positive one and Smaller
                // only on a negative one.
                if (pressIf == PressIf.Down && axisValue != 0) { pressed = true; }
                if (pressIf == PressIf.Greater && axisValue > 0) { pressed = true; }
                if (pressIf == PressIf.Smaller && axisValue < 0) { pressed = true; }
            }

            if (pressed) {
                // The ending frame still forwards its value first: under Greater, 0.8 followed by
                // -0.2 sends -0.2 and then the 0 below.
                OnBindingRange(axisValue);
                if (pressIf == PressIf.Down && axisValue == 0) { pressed = false; }
                if (pressIf == PressIf.Greater && axisValue <= 0) { pressed = false; }
                if (pressIf == PressIf.Smaller && axisValue >= 0) { pressed = false; }

                if (!pressed) { OnBindingRange(0); }
            }
        }

        //=================
        void OnBindingRange(float value) { if (isAbsolute) { onAxisUpdate.Invoke(Mathf.Abs(value)); } else { onAxisUpdate.Invoke(value); } }

        //=================
        public void OnValueChanged(float value) {
        }

        //=================
    }

}
