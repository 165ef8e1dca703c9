/*
 * Relays each Unity mouse message on this object's collider to the UnityEvent of the same name set
 * in the Inspector.
 */
namespace soltaLix.Events {
    using UnityEngine;
    using UnityEngine.Events;

    public class EventOnMouse : MonoBehaviour {
        public UnityEvent onMouseUpAsButton;
        public UnityEvent onMouseEnter;
        public UnityEvent onMouseOver;
        public UnityEvent onMouseDown;
        public UnityEvent onMouseDrag;
        public UnityEvent onMouseUp;
        public UnityEvent onMouseExit;

        /// <summary>
        /// Sent only when the button is released over the same collider it was pressed on.
        /// </summary>
        void OnMouseUpAsButton() {
            onMouseUpAsButton.Invoke();
        }

        void OnMouseEnter() {
            onMouseEnter.Invoke();
        }

        /// <summary>
        /// Sent every frame while the pointer stays over the collider.
        /// </summary>
        void OnMouseOver() {
            onMouseOver.Invoke();
        }

        void OnMouseDown() {
            onMouseDown.Invoke();
        }

        void OnMouseDrag() {
            onMouseDrag.Invoke();
        }

        void OnMouseUp() {
            onMouseUp.Invoke();
        }

        void OnMouseExit() {
            onMouseExit.Invoke();
        }
    }
}
