/*
 * Concrete serializable UnityEvent with one string argument.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

namespace soltaLix.xEvent
{
    [Serializable]
    public class EventString : UnityEvent<string>
    {
    }
}
