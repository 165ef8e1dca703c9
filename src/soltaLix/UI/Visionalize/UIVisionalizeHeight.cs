/*
 * Each frame sets this RectTransform's height, measured against its current anchors, to the scaled
 * input value; axis 0.5 with multiplier 200 gives 100.
 */
using UnityEngine;
using UnityEngine.UI;

namespace soltaLix.UI.Visionalize {
    public class UIVisionalizeHeight : UIVisionalize {

        //=================
        RectTransform rectTransform;

        //=================
        void Awake() { rectTransform = GetComponent<RectTransform>(); }

        //=================
        void Update() {
            base.Update();
            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, value);
        }

        //=================
    }

}
