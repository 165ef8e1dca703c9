/*
 * Clicking this element advances MnCamera to its next camera point, wrapping after the last one.
 */
namespace soltaLix.xProject.Button {
    using UnityEngine;
    using UnityEngine.EventSystems;

    public class ButtonCamera : MonoBehaviour, IPointerClickHandler {
        public void OnPointerClick(PointerEventData eventData) {
            MnCamera.ins.Next();
        }
    }
}
