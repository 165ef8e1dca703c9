namespace soltaLix.Tween {
    using UnityEngine;

    /// <summary>
    /// Drives a transform between two ends by a 0..1 ratio: 0 puts it at the From values, 1 at
    /// the To values. Only the parts switched on are written, so a needle turns (rotation) and a
    /// bar grows (scale) without the other parts being moved.
    /// </summary>
    public class TweenBase : MonoBehaviour {
        /// <summary>
        /// The transform moved; this object's own when left empty.
        /// </summary>
        public Transform target;

        public bool usePosition;
        public Vector3 positionFrom;
        public Vector3 positionTo;

        public bool useRotation = true;
        /// <summary>
        /// Local euler angles, lerped per axis without wrapping, so -120 to 120 sweeps through 0.
        /// </summary>
        public Vector3 rotationFrom;
        public Vector3 rotationTo;

        public bool useScale;
        public Vector3 scaleFrom = Vector3.one;
        public Vector3 scaleTo = Vector3.one;

        [System.NonSerialized]
        public float ratio;

        /// <summary>
        /// Clamps value to 0..1 and applies it at once.
        /// </summary>
        public void SetBaseRatio(float value) {
            ratio = Mathf.Clamp01(value);
            Transform t = target ? target : transform;
            if (usePosition) {
                t.localPosition = Vector3.Lerp(positionFrom, positionTo, ratio);
            }
            if (useRotation) {
                t.localEulerAngles = Vector3.Lerp(rotationFrom, rotationTo, ratio);
            }
            if (useScale) {
                t.localScale = Vector3.Lerp(scaleFrom, scaleTo, ratio);
            }
        }
    }
}
