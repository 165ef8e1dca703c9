/*
 * Slides local z between min and max by how closely forward lines up with world forward or back,
 * eased over time.
 */
namespace soltaLix {
    using UnityEngine;

    public class CameraZoom : MonoBehaviour {
        public float min;
        public float max;

        Vector3 pos;
         float dot = 1;
       void Update() {
            dot = Mathf.Lerp(dot, Mathf.Abs(Vector3.Dot(transform.forward, Vector3.forward)), MnTime.unscaledDeltaTime * 2);
            pos.z = Mathf.Lerp(min, max, dot);

            transform.localPosition = pos;
        }
    }
}
