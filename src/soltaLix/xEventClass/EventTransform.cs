/*
 * Wraps a Transform UnityEvent so that Invoke raises it with the given transform.
 */
using System;
using UnityEngine;
using soltaLix.xEvent;

namespace soltaLix.xEventClass
{
    [System.Serializable]
    public class EventTransform
    {
        public soltaLix.xEvent.EventTransform eventClass;
        public void Invoke(Transform arg0) { eventClass.Invoke(arg0); }
    }
}
