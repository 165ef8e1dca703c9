/*
 * Moves the object to two axes read by running base Update once per axis name, clamped to length 1
 * and then scaled: raw (1, 1) times 50 is about (35.4, 35.4).
 */
using UnityEngine;
using UnityEngine.UI;

namespace soltaLix.UI.Visionalize {
    public class VisionalizeJoystick : VisionalizeBase {

        //=================
        public string axisNameX;
        public string axisNameY;

        Vector2 rawVector, vector;

        //=================
        void Update() {
            axisName = axisNameX;
            base.Update();
            rawVector.x = rawValue;

            axisName = axisNameY;
            base.Update();
            rawVector.y = rawValue;

            vector = Vector2.ClampMagnitude(rawVector, 1) * multiplier;
            transform.localPosition = vector;
        }

        //=================
    }

}
