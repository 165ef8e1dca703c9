/*
 * Relays every pointer press the event system reports on this object to eventUnity, discarding the
 * pointer data.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using soltaLix;
using soltaLix.xEventClass;

namespace soltaLix.OnEvent
{
    public class OnPointerDown_ : MonoBehaviour, IPointerDownHandler
    {
        public EventUnity eventUnity;

        public void OnPointerDown(PointerEventData eventData)
        {
            eventUnity.Invoke();
        }
    }
}
