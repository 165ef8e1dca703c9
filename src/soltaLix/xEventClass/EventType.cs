/*
 * Generic holder of an xEvent.EventType field whose Invoke forwards to it; SerializeType fixes the
 * argument type to bool.
 */
using System;
using UnityEngine;
using soltaLix.xEvent;

namespace soltaLix.xEventClass
{
    [System.Serializable]
    public class EventType<T>
    {
        public soltaLix.xEvent.EventType<T> eventClass;
        public void Invoke(T arg0) { eventClass.Invoke(arg0); }
    }

    [Serializable]
    public class SerializeType : EventType<bool>
    { }
}
