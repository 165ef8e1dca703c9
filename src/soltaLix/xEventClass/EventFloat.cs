/*
 * Serializable wrapper around a float UnityEvent whose Invoke simply forwards the value.
 */
using System;
using UnityEngine;
using soltaLix.xEvent;

namespace soltaLix.xEventClass
{
    [System.Serializable]
    public class EventFloat
    {
        public soltaLix.xEvent.EventFloat eventClass;
        public void Invoke(float arg0) { eventClass.Invoke(arg0); }
    }
}
