/*
 * Moves, rotates and scales the target either relative to default local values captured in Awake
 * or relative to its current values. Offset methods replace the current value with default plus
 * offset, so repeating a call gives the same result, while Add methods accumulate onto whatever
 * the transform holds now. SetDefault can be called again to rebase all later offsets on the
 * current pose.
 */
using UnityEngine;

namespace soltaLix
{
    public class xTransform : MonoBehaviour
    {
        public Transform target;

        /// <summary>
        /// Not serialized, so the defaults exist only after SetDefault runs at runtime.
        /// </summary>
        [System.NonSerialized]
        public Vector3 defaultLocalPosition;

        [System.NonSerialized]
        public Vector3 defaultLocalEuler;

        /// <summary>
        /// Starts at one, so a scale offset applied before Awake builds on unit scale, while
        /// position and rotation build on zero.
        /// </summary>
        [System.NonSerialized]
        public Vector3 defaultLocalScale = Vector3.one;

        /// <summary>
        /// Shared scratch vector for the per-axis methods.
        /// </summary>
        Vector3 vectorTemp;

        void Awake()
        {
            SetDefault();
        }

        public void SetDefault()
        {
            defaultLocalPosition = target.localPosition;
            defaultLocalEuler = target.localEulerAngles;
            defaultLocalScale = target.localScale;
        }
        /// <summary>
        /// Applies zero offsets, which return position, rotation and scale to the captured defaults.
        /// </summary>
        public void ResetToDefault()
        {
            LocalPositionOffset(Vector3.zero);
            LocalEulerOffset(Vector3.zero);
            LocalScaleOffset(Vector3.zero);
        }

        #region "Vector3"
        public void LocalPositionOffset(Vector3 value)
        {
            // Example: a default of (0, 1, 0) with an offset of (2, 0, 0) gives (2, 1, 0) however
            // many times it is called.
            target.localPosition = defaultLocalPosition + value;
        }
        public void LocalEulerOffset(Vector3 value)
        {
            target.localEulerAngles = defaultLocalEuler + value;
        }
        public void LocalScaleOffset(Vector3 value)
        {
            // Offsets add to scale rather than multiply it: a default scale of 2 with an offset of
            // 0.5 gives 2.5.
            target.localScale = defaultLocalScale + value;
        }

        public void LocalPositionAdd(Vector3 value)
        {
            // Accumulates: two calls with (1, 0, 0) move the target two units along local x.
            target.localPosition += value;
        }
        public void LocalEulerAdd(Vector3 value)
        {
            // Adds onto the Euler angles as Unity reads them back from the stored rotation, which
            // may be an equivalent triple.
            target.localEulerAngles += value;
        }
        public void LocalScaleAdd(Vector3 value)
        {
            target.localScale += value;
        }
        #endregion

        #region OffSet
        public void LocalPositionOffsetX(float value)
        {
            // Transform properties return copies, so one axis is changed on a copy and the whole
            // vector is written back; the other axes keep their current values, not their
            // defaults.
            vectorTemp = target.localPosition;
            vectorTemp.x = defaultLocalPosition.x + value;
            target.localPosition = vectorTemp;
        }
        public void LocalPositionOffsetY(float value)
        {
            vectorTemp = target.localPosition;
            vectorTemp.y = defaultLocalPosition.y + value;
            target.localPosition = vectorTemp;
        }
        public void LocalPositionOffsetZ(float value)
        {
            vectorTemp = target.localPosition;
            vectorTemp.z = defaultLocalPosition.z + value;
            target.localPosition = vectorTemp;
        }

        public void LocalEulerOffsetX(float value)
        {
            // The untouched axes come from localEulerAngles as Unity derives them, so they can
            // read back as equivalent angles, for instance 350 for -10.
            vectorTemp = target.localEulerAngles;
            vectorTemp.x = defaultLocalEuler.x + value;
            target.localEulerAngles = vectorTemp;
        }
        public void LocalEulerOffsetY(float value)
        {
            vectorTemp = target.localEulerAngles;
            vectorTemp.y = defaultLocalEuler.y + value;
            target.localEulerAngles = vectorTemp;
        }
        public void LocalEulerOffsetZ(float value)
        {
            vectorTemp = target.localEulerAngles;
            vectorTemp.z = defaultLocalEuler.z + value;
            target.localEulerAngles = vectorTemp;
        }
        
        public void LocalScaleOffsetX(float value)
        {
            // Only x returns to default plus value; y and z keep whatever scale they hold.
            vectorTemp = target.localScale;
            vectorTemp.x = defaultLocalScale.x + value;
            target.localScale = vectorTemp;
        }
        public void LocalScaleOffsetY(float value)
        {
            vectorTemp = target.localScale;
            vectorTemp.y = defaultLocalScale.y + value;
            target.localScale = vectorTemp;
        }
        public void LocalScaleOffsetZ(float value)
        {
            vectorTemp = target.localScale;
            vectorTemp.z = defaultLocalScale.z + value;
            target.localScale = vectorTemp;
        }
        #endregion

        #region Add
        public void LocalPositionAddX(float value)
        {
            // Example: a local x of 2 with AddX(1) called twice ends at 4, while OffsetX(1) called
            // twice from a default of 2 stays at 3.
            vectorTemp = target.localPosition;
            vectorTemp.x += value;
            target.localPosition = vectorTemp;
        }
        public void LocalPositionAddY(float value)
        {
            vectorTemp = target.localPosition;
            vectorTemp.y += value;
            target.localPosition = vectorTemp;
        }
        public void LocalPositionAddZ(float value)
        {
            vectorTemp = target.localPosition;
            vectorTemp.z += value;
            target.localPosition = vectorTemp;
        }

        public void LocalEulerAddX(float value)
        {
            // Each call re-reads localEulerAngles, so x is added to whatever representation Unity
            // returns for the current rotation.
            vectorTemp = target.localEulerAngles;
            vectorTemp.x += value;
            target.localEulerAngles = vectorTemp;
        }
        public void LocalEulerAddY(float value)
        {
            vectorTemp = target.localEulerAngles;
            vectorTemp.y += value;
            target.localEulerAngles = vectorTemp;
        }
        public void LocalEulerAddZ(float value)
        {
            vectorTemp = target.localEulerAngles;
            vectorTemp.z += value;
            target.localEulerAngles = vectorTemp;
        }

        public void LocalScaleAddX(float value)
        {
            vectorTemp = target.localScale;
            vectorTemp.x += value;
            target.localScale = vectorTemp;
        }
        public void LocalScaleAddY(float value)
        {
            vectorTemp = target.localScale;
            vectorTemp.y += value;
            target.localScale = vectorTemp;
        }
        public void LocalScaleAddZ(float value)
        {
            vectorTemp = target.localScale;
            vectorTemp.z += value;
            target.localScale = vectorTemp;
        }
        #endregion
    }
}
