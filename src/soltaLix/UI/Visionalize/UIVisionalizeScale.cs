/*
 * Each frame sets every scale axis to 1 + scaleMult × (value − 1); the default (0, 1, 0) with
 * value 0.5 gives (1, 0.5, 1).
 */
using UnityEngine;
using UnityEngine.UI;

namespace soltaLix.UI.Visionalize {
    public class UIVisionalizeScale : UIVisionalize {

        //=================
        public Vector3 scaleMult = Vector3.up;

        //=================
        void Update() {
            base.Update();
            transform.localScale = -(scaleMult + Vector3.one * -1);
            transform.localScale += scaleMult * value;
        }

        //=================
    }

}
