/*
 * Sets the RectTransform's height each frame to the smoothed input value. For example, axis 0.5
 * with multiplier 200 settles at a height of 100.
 */
using UnityEngine;
using UnityEngine.UI;

namespace soltaLix.Visionalize {
    /// <summary>
    /// UI Height Visionalize.
    /// </summary>
    public class VisionalizeHeight : Visionalize {
        private RectTransform rectTransform;

        private void Awake() {
            // Needs a RectTransform on the same GameObject.
            rectTransform = GetComponent<RectTransform>();
        }

        private void Update() {
            Work();
        }

        private void Work() {
            GetAxis(nameAxis);
            rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, valueSmooth);
        }
    }
}
