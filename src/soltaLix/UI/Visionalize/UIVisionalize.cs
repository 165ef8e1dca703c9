/*
 * Base for widgets that show an input value: each Update reads axisName through
 * MnInput.KeyGetValue, multiplies it by multiplier and takes the absolute value if isAbs is set;
 * subclasses call base.Update and then apply value.
 */
using UnityEngine;
using UnityEngine.UI;

namespace soltaLix.UI.Visionalize {
    public class UIVisionalize : MonoBehaviour {

        //=================
        public string axisName;

        protected float rawValue;
        protected float value;

        public bool isAbs;
        public float multiplier = 1;

        //=================
        protected virtual void Update() {
            rawValue = MnInput.KeyGetValue(axisName);
            value = rawValue * multiplier;
            if (isAbs) { value = Mathf.Abs(value); }
        }

        //=================
    }

}
