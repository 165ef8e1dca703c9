/*
 * Each frame sets the local Y position to the scaled input value, keeping X and Z; axis 0.5 with
 * multiplier 40 gives 20.
 */
using UnityEngine;
using UnityEngine.UI;

namespace soltaLix.UI.Visionalize {
    public class VisionalizeTranslate : VisionalizeBase {

        //=================
        void Update() {
            base.Update();
            Vector3 position = transform.localPosition;
            position.y = value;
            transform.localPosition = position;
        }

        //=================
    }

}
