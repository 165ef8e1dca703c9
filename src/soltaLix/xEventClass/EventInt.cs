/*
 * Holds an int UnityEvent and forwards each Invoke call to it.
 */
using System;
using UnityEngine;
using soltaLix.xEvent;

namespace soltaLix.xEventClass
{
    [System.Serializable]
    public class EventInt
    {
        public soltaLix.xEvent.EventInt eventClass;
        public void Invoke(int arg0) { eventClass.Invoke(arg0); }
    }
}
