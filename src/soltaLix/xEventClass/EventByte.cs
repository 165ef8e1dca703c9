/*
 * Wraps a byte UnityEvent field, and Invoke forwards the byte to that event's listeners.
 */
using System;
using UnityEngine;
using soltaLix.xEvent;

namespace soltaLix.xEventClass
{
    [System.Serializable]
    public class EventByte
    {
        public soltaLix.xEvent.EventByte eventClass;
        public void Invoke(byte arg0) { eventClass.Invoke(arg0); }
    }
}
