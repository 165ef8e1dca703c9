/*
 * Round on-screen joystick: each pointer down or drag moves knob to the touch, keeps it within
 * range of its parent's origin and reports the offset divided by range as two axis events;
 * releasing recenters the knob and reports zeros.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using soltaLix.xEvent;

namespace soltaLix.UI.Touch {
    public class TouchCircle : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler {

        //=================
        public Vector2 outputVector;
        public float range;

        public Transform knob;

        public EventFloat onHorizontal, onVertical;

        //=================
        public void OnDrag(PointerEventData pointer) { UpdatePoint(pointer); }

        //=================
        public void OnPointerDown(PointerEventData pointer) { UpdatePoint(pointer); }

        //=================
        public void OnPointerUp(PointerEventData pointer) {
            this.knob.localPosition = Vector2.zero;
            outputVector = Vector2.zero;
            onHorizontal.Invoke(outputVector.x); onVertical.Invoke(outputVector.y);
        }

        //=================
        void UpdatePoint(PointerEventData pointer) {
            // pressEventCamera is null on a Screen Space Overlay canvas, whose world point is the screen point.
            knob.position = pointer.pressEventCamera ? pointer.pressEventCamera.ScreenToWorldPoint(pointer.position) : (Vector3)pointer.position;
            // Passing through Vector2 keeps x and y, clamps their length to range and sets local z
            // to 0.
            knob.localPosition = Vector2.ClampMagnitude(knob.localPosition, range);
            // With range 100, a touch at local (120, 160) clamps to (60, 80) and outputs (0.6,
            // 0.8).
            outputVector = knob.localPosition / range;
            onHorizontal.Invoke(outputVector.x); onVertical.Invoke(outputVector.y);
        }

        //=================
    }

}
