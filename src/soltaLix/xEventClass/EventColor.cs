/*
 * Holds a Color UnityEvent; calling Invoke raises that event with the given color.
 */
using System;
using UnityEngine;
using soltaLix.xEvent;

namespace soltaLix.xEventClass
{
    [System.Serializable]
    public class EventColor
    {
        public soltaLix.xEvent.EventColor eventClass;
        public void Invoke(Color arg0) { eventClass.Invoke(arg0); }
    }
}
