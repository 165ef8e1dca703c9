/*
 * Relays every pointer release the event system reports on this object to eventUnity, discarding
 * the pointer data.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using soltaLix;
using soltaLix.xEventClass;

namespace soltaLix.OnEvent
{
    public class OnPointerUp_ : MonoBehaviour, IPointerUpHandler
    {
        public EventUnity eventUnity;

        public void OnPointerUp(PointerEventData eventData)
        {
            eventUnity.Invoke();
        }
    }
}
