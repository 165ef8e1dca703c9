/*
 * Turns drag deltas into target rotation, horizontal drag about y and vertical drag about negated
 * x, and passes press state on; Start deselects.
 */
namespace soltaLix {
    using UnityEngine;

    public class DragRotateObject : MonoBehaviour {
        public RotateTarget target;

        Vector3 deltaN;

        void Start() {
            OnPress(false);
        }

        void OnDrag(Vector2 delta) {
            deltaN.x = -delta.y;
            deltaN.y = delta.x;

            target.Rotate(deltaN);

        }

        void OnPress(bool pressed) {
            target.Selected(pressed);
        }
    }
}
