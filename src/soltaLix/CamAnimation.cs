/*
 * Loops the cam transform through the points array. When cam comes within minDistance of its
 * target, its pose is copied into a spare transform, the next point becomes the target, and the
 * blend timer restarts at that point's speed.
 */
namespace soltaLix {
    using UnityEngine;

    public class CamAnimation : MonoBehaviour {
        public Transform cam;
        public Tween.TweenPoint[] points;
        public float speed = 1.0f;
        float curSpeed;

        int targetOrder = -1;
        Transform lastTarget, target;

        float timer = 0.0f;

        public float minDistance = 0.2f;

        void Awake() {
            if (!lastTarget)
                lastTarget = new GameObject().transform;
        }

        void Start() {
            // Starting with cam as its own target makes the first SetTarget pass pick points[0],
            // since targetOrder moves from -1 to 0.
            target = cam;
        }
        void Update() {
            timer += curSpeed * MnTime.smoothDeltaTime;
            timer = Mathf.Clamp01(timer);

            SetTarget();

            Helper.LerpBetween(cam, lastTarget, target, timer);
        }

        void SetTarget() {
            if (Vector3.Distance(cam.position, target.position) < minDistance) {
                targetOrder++;
                targetOrder %= points.Length;

                lastTarget.position = cam.position;
                lastTarget.rotation = cam.rotation;

                target = points[targetOrder].transform;
                curSpeed = speed * points[targetOrder].speed;
                timer = 0.0f;
            }
        }
    }
}
