/*
 * Base for value displays: Update reads axisName through MnInput.KeyGetValue, scales it by
 * multiplier and takes its absolute when isAbs is set, leaving rawValue and value for subclasses
 * that call base.Update first.
 */
using UnityEngine;
using UnityEngine.UI;

namespace soltaLix.UI.Visionalize {
    public class VisionalizeBase : MonoBehaviour {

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
