/*
 * Generic UnityEvent subclass, plus SerializeType, which closes it over bool.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace soltaLix.xEvent
{
    [Serializable]
    public class EventType<T> : UnityEvent<T>
    {
    }
    [Serializable]
    public class SerializeType : EventType<bool> { }
}
