/*
 * Transform helpers: Reset returns local position, rotation and optionally scale to identity;
 * WorldPos gives the offset from MnSpace.ins's transform; Lerp places one transform between two
 * others, with t clamped to 0..1 by Unity's Lerp.
 */
namespace soltaLix
{
    using UnityEngine;

	public static class ExtTransform
    {
        public static void Reset(this Transform trans)
        {
            trans.localPosition = Vector3.zero;
            trans.localEulerAngles = Vector3.zero;
            trans.localScale = Vector3.one;
        }
        public static void Reset(this Transform trans, bool resetScale)
        {
            trans.localPosition = Vector3.zero;
            trans.localEulerAngles = Vector3.zero;
            if (resetScale) { trans.localScale = Vector3.one; }
        }
        public static Vector3 WorldPos(this Transform trans)
        {
            return trans.position - MnSpace.ins.transform.position;
        }
        public static void Lerp(this Transform t0, Transform t1, Transform t2, float t)
        {
            t0.position = Vector3.Lerp(t1.position, t2.position, t);
            t0.rotation = Quaternion.Lerp(t1.rotation, t2.rotation, t);
        }
        public static void LerpTo(this Transform t1, Transform t2, float t)
        {
            // Moves by a fraction of the remaining gap on each call: with t 0.5, a gap of 8
            // becomes 4, then 2.
            t1.position = Vector3.Lerp(t1.position, t2.position, t);
            t1.rotation = Quaternion.Lerp(t1.rotation, t2.rotation, t);
        }
    }
}
