/*
 * Sets the local y position to the smoothed axis value each frame and leaves x and z unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

namespace soltaLix.Visionalize {
    /// <summary>
    /// UI Translate Visionalize.
    /// </summary>
    public class VisionalizeTranslate : Visionalize {
        private void Update() {
            Work();
        }

        private void Work() {
            GetAxis(nameAxis);
            // The position is copied to a local, changed, and assigned back as a whole.
            Vector3 pos = transform.localPosition;
            pos.y = valueSmooth;
            transform.localPosition = pos;
        }
    }
}
