/*
 * Serializable holder of a Sprite UnityEvent, with Invoke forwarding the sprite unchanged.
 */
using System;
using UnityEngine;
using soltaLix.xEvent;

namespace soltaLix.xEventClass
{
    [System.Serializable]
    public class EventSprite
    {
        public soltaLix.xEvent.EventSprite eventClass;
        public void Invoke(Sprite arg0) { eventClass.Invoke(arg0); }
    }
}
