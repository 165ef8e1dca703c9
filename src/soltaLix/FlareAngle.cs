/*
 * Fades the lens flare, even in edit mode, by how squarely its forward faces the main camera,
 * starting from zero brightness.
 */
namespace soltaLix {
    using UnityEngine;
    using soltaLix.Math;

    [ExecuteInEditMode]
    public class FlareAngle : MonoBehaviour {
        public float minDot;
        public float defaultBrightness = 1;
        float curDot;


        public LensFlare flare;

        float targetBright;

        void Awake() {
            flare.brightness = 0;
        }
        void Update() {

            CheckVisible();
        }

        void CheckVisible() {
            Vector3 normal = (Camera.main.transform.position - transform.position).normalized;

            // 1 when forward points straight at the camera, 0 side-on, -1 facing away.
            curDot = Vector3.Dot(transform.forward, normal);

            targetBright = MathFloat.Normalize(0, defaultBrightness, minDot, 1, curDot);
            flare.brightness = Mathf.MoveTowards(flare.brightness, targetBright, MnTime.unscaledDeltaTime * flare.fadeSpeed);
        }
    }
}
