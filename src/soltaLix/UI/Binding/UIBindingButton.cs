/*
 * Turns an input axis into button events: onPress on the frame the axis first meets the PressIf
 * rule, then onClick followed by onRelease on the frame it returns to exactly 0.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace soltaLix.UI.Binding {
    public class UIBindingButton : UIBinding {

        //=================
        public UnityEvent onPress, onRelease, onClick;

        //=================
        void Update() {
            // A covered binding ends its press with onRelease alone.
            if (!isFront) { if (pressed) { pressed = false; OnBindingPress(false); } return; }

            axisValue = Input.GetAxis(axisName);

            bool pressStarted = false, click = false;
            // pressStarted is true only on the frame the press starts, so onPress fires once per press.
            if (!pressed && axisValue != 0) {
                if (pressIf == PressIf.Down && axisValue != 0) { pressStarted = true; }
                if (pressIf == PressIf.Greater && axisValue > 0) { pressStarted = true; }
                if (pressIf == PressIf.Smaller && axisValue < 0) { pressStarted = true; }
                // Assigning pressStarted stops a value of the wrong sign, such as -1 under
                // Greater, from starting a press.
                pressed = pressStarted;
            }

            // Release needs exactly 0: under Greater, a value that jumps from 0.7 straight to -0.5
            // keeps the press open.
            if (pressed && axisValue == 0) {
                click = true;
                pressed = false;
            }

            if (pressStarted) { OnBindingPress(true); }
            if (click) { OnBindingClick(); OnBindingPress(false); }
        }

        //=================
        void OnBindingPress(bool pressed) { if (pressed) { onPress.Invoke(); } else { onRelease.Invoke(); } }

        //=================
        void OnBindingClick() { onClick.Invoke(); }

        //=================
    }

}
