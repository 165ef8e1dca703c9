/*
 * Serializable holder for a bool UnityEvent; Invoke passes its argument straight to that event.
 */
using System;
using UnityEngine;
using soltaLix.xEvent;

namespace soltaLix.xEventClass
{
    [System.Serializable]
    public class EventBool
    {
        public soltaLix.xEvent.EventBool eventClass;
        public void Invoke(bool arg0) { eventClass.Invoke(arg0); }
    }
}
