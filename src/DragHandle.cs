/*
 * While this UI element is dragged, puts the target at the pointer's screen position.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;


public class DragHandle : MonoBehaviour, IDragHandler {
    public Transform target;
    public void OnDrag(PointerEventData eventData) {
        target.position = eventData.position;
    }
}
