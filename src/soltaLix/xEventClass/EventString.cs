/*
 * Holds a string UnityEvent field; Invoke raises it with the string passed in.
 */
using System;
using UnityEngine;
using soltaLix.xEvent;

namespace soltaLix.xEventClass
{
    [System.Serializable]
    public class EventString
    {
        public soltaLix.xEvent.EventString eventClass;
        public void Invoke(string arg0) { eventClass.Invoke(arg0); }
    }
}
