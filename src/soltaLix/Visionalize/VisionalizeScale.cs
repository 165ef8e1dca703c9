/*
 * Sets local scale each frame between vectorMin and vectorMax by the smoothed value. Vector3.Lerp
 * clamps t to 0..1, so 0.25 gives a quarter of the way and anything above 1 gives vectorMax.
 */
using UnityEngine;
using UnityEngine.UI;

namespace soltaLix.Visionalize {
    /// <summary>
    /// UI Scale Visionalize.
    /// </summary>
    public class VisionalizeScale : Visionalize {
        public Vector3 vectorMin;
        public Vector3 vectorMax;

        private void Update() {
            Work();
        }

        private void Work() {
            GetAxis(nameAxis);
            transform.localScale = Vector3.Lerp(vectorMin, vectorMax, valueSmooth);
        }
    }
}
