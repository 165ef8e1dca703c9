/*
 * Transform lerp extensions: LerpTransform moves t1 part way from its current pose toward t2, so
 * repeated calls ease in, while LerpBetween places t0 between two fixed poses, t1 at 0 and t2 at
 * 1.
 */
namespace soltaLix {
    using UnityEngine;

    public static class Helper  {
        public static void LerpTransform(this Transform t1, Transform t2, float t) {
            t1.position = Vector3.Lerp(t1.position, t2.position, t);
            t1.rotation = Quaternion.Lerp(t1.rotation, t2.rotation, t);
        }

        public static void LerpBetween(this Transform t0, Transform t1, Transform t2, float t) {
            t0.position = Vector3.Lerp(t1.position, t2.position, t);
            t0.rotation = Quaternion.Lerp(t1.rotation, t2.rotation, t);
        }
    }
}
