/*
 * While enabled, jitters the local position and rotation by one fresh random point inside the unit
 * sphere, scaled per axis and by a strength that eases toward 1. ShakeTime enables it for a span
 * of real seconds, then disables it and zeroes the pose and the strength.
 */
namespace soltaLix {
    using UnityEngine;
    using System.Collections;

    public class CamShakeRandom : MonoBehaviour {
        float curSpeed;
        public Vector3 posMult = Vector3.one;
        public Vector3 rotMult = Vector3.one;
        public float lerp = 0.5f;


        Vector3 random;
        void Update() {
            curSpeed = Mathf.Lerp(curSpeed, 1, MnTime.unscaledDeltaTime * lerp);

            random = Random.insideUnitSphere;
            transform.localPosition = Vector3.Scale(posMult, random) * curSpeed;
            transform.localEulerAngles = Vector3.Scale(rotMult, random) * curSpeed;
        }

        public void ShakeTime(float value) {
            // Coroutines cannot start on an inactive object, so the call is skipped then.
            if (gameObject.activeInHierarchy)
                StartCoroutine(Shake(value));
        }

        IEnumerator Shake(float value) {
            enabled = true;

            yield return StartCoroutine(CoroutineUtils.WaitForUnscaledSeconds(value));

            enabled = false;
            transform.localPosition = Vector3.zero;
            transform.localEulerAngles = Vector3.zero;
            curSpeed = 0;
            yield return null;

        }
    }
}
