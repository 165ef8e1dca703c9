/*
 * Wraps an object-typed UnityEvent; Invoke hands the argument on to its listeners.
 */
using System;
using UnityEngine;
using soltaLix.xEvent;

namespace soltaLix.xEventClass
{
    [System.Serializable]
    public class EventObject
    {
        public soltaLix.xEvent.EventObject eventClass;
        public void Invoke(object arg0) { eventClass.Invoke(arg0); }
    }
}
