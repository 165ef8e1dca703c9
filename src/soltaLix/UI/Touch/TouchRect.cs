/*
 * On-screen stick: pointer down and drag place knob at the touch, bound its local offset with
 * MathVector2.Clamp between -range and range, and report the offset over range through
 * onHorizontal and onVertical; pointer up recenters it and reports zeros.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using soltaLix.xEvent;
using soltaLix.Math;

namespace soltaLix.UI.Touch {
    public class TouchRect : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler {

        //=================
        Vector2 outputVector;
        /// <summary>
        /// range converts the local offset to output and must not be 0, since UpdatePoint divides
        /// by it.
        /// </summary>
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
            knob.localPosition = MathVector2.Clamp(knob.localPosition, -range, range);
            // With range 50, an offset of (25, -50) outputs (0.5, -1).
            outputVector = knob.localPosition / range;
            onHorizontal.Invoke(outputVector.x); onVertical.Invoke(outputVector.y);
        }

        //=================
    }

}
