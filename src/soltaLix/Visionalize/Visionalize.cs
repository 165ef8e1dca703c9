using UnityEngine;
using UnityEngine.UI;

namespace soltaLix.Visionalize {
    /// <summary>
    /// Base Visionalize class.
    /// </summary>
    public class Visionalize : MonoBehaviour {
        /// <summary>
        /// The name axis.
        /// </summary>
        public string nameAxis;

        /// <summary>
        /// The absolute.
        /// </summary>
        public bool isAbs;

        /// <summary>
        /// The multiplier.
        /// </summary>
        public float multiplier = 1;

        /// <summary>
        /// The lerp speed.
        /// </summary>
        public float lerpSpeed = 4;

        /// <summary>
        /// The raw value.
        /// </summary>
        protected float valueRaw;

        /// <summary>
        /// The current value.
        /// </summary>
        protected float valueCurrent;

        /// <summary>
        /// The smooth value.
        /// </summary>
        protected float valueSmooth;

        /// <summary>
        /// Gets the axis.
        /// </summary>
        /// <param name="axis">Axis.</param>
        protected void GetAxis(string axis) {
            valueRaw = MnInput.KeyGetValue(axis);
            // Abs is applied after the multiplier, so a negative multiplier still gives a
            // non-negative value when isAbs is set.
            valueCurrent = valueRaw * multiplier;
            if (isAbs) { valueCurrent = Mathf.Abs(valueCurrent); }
            // Each frame closes lerpSpeed times deltaTime of the remaining gap. For example, 4 *
            // 0.016 closes about 6% at 60 fps. Zero or negative lerpSpeed shows the value
            // unsmoothed.
            if (lerpSpeed > 0) { valueSmooth = Mathf.Lerp(valueSmooth, valueCurrent, lerpSpeed * Time.deltaTime); }
            else { valueSmooth = valueCurrent; }
        }
    }
}
