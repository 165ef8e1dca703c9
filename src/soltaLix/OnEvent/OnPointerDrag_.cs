/*
 * Turns pointer drags on this object into X and Y movement deltas, scales them and sends them
 * through two float events, with prevValue carrying the last position between calls.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using soltaLix;
using soltaLix.xEventClass;

namespace soltaLix.OnEvent
{
    public class OnPointerDrag_ : MonoBehaviour, IPointerDownHandler, IDragHandler
    {
        public EventFloat eventFloatX;
        public EventFloat eventFloatY;
        Vector2 deltaValue;
        Vector2 prevValue;
        public float multiplierX = 1; 
        public float multiplierY = 1; 

        public void OnDrag(PointerEventData pointer)
        {
            UpdatePoint(pointer);
        }

        public void OnPointerDown(PointerEventData pointer)
        {
            // Setting prevValue first makes the press itself send zero deltas, so the next drag
            // measures from the press point.
            prevValue = pointer.position;
            UpdatePoint(pointer);
        }

        void UpdatePoint(PointerEventData pointer)
        {
            // This is previous minus current, so a move right from x 100 to x 110 gives -10.
            deltaValue = prevValue - pointer.position;
            prevValue = pointer.position;
            eventFloatX.Invoke(deltaValue.x * multiplierX);
            eventFloatY.Invoke(deltaValue.y * multiplierY);
        }
    }
}
