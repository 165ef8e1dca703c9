/*
 * Moves the object's local position each frame to a smoothed 2D vector built from two input axes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace soltaLix.Visionalize {
    /// <summary>
    /// Joystick Visionalize.
    /// </summary>
    public class VisionalizeJoystick : Visionalize {
        public string nameAxisX;
        public string nameAxisY;

        private Vector2 rawVector;
        private Vector2 vector;
        private Vector2 vectorSmooth;

        private void Update() {
            Work();
        }

        /// <summary>
        /// The raw pair is clamped to length 1 before scaling. For example, (1, 1) becomes about
        /// (0.71, 0.71), and with multiplier 50 that is about (35.4, 35.4).
        /// </summary>
        private void Work() {

            // Only valueRaw is taken from each call, so isAbs and the base smoothing do not change
            // the position.
            GetAxis(nameAxisX);
            rawVector.x = valueRaw;
            GetAxis(nameAxisY);
            rawVector.y = valueRaw;
            //__________________________________ Normalize
            vector = Vector2.ClampMagnitude(rawVector, 1) * multiplier;
            // As in Visionalize.GetAxis, zero or negative lerpSpeed shows the vector unsmoothed.
            vectorSmooth = lerpSpeed > 0 ? Vector2.Lerp(vectorSmooth, vector, lerpSpeed * Time.deltaTime) : vector;
            //__________________________________ Work
            transform.localPosition = vectorSmooth;
        }
    }
}
