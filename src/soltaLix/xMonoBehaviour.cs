/*
 * Abstract base whose Register hooks virtual tick methods onto MnTick's static events according to
 * the behaviour flags; subclasses override only the ticks they enable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

namespace soltaLix
{
    public abstract class xMonoBehaviour : BaseRegister
    {
        [Serializable]
        public class xBehaviour
        {
            public bool onTick;
            public bool onTickFixed;
            public bool onTickLate;
            public bool onTickInterval;
        }
        public xBehaviour behaviour;

        protected override bool Register(bool value)
        {
            // Flags are read only when registering, so changing them takes effect at the next
            // Register(true).
            if (value)
            {
                if (behaviour.onTick)
                {
                    MnTick.onTick += OnTick;
                }
                if (behaviour.onTickFixed)
                {
                    MnTick.onTickFixed += OnTickFixed;
                }
                if (behaviour.onTickLate)
                {
                    MnTick.onTickLate += OnTickLate;
                }
                if (behaviour.onTickInterval)
                {
                    MnTick.onTickInterval += OnTickInterval;
                }
            }
            else
            {
                // All four handlers are removed whatever the flags say; removing a handler that
                // was never added leaves a delegate unchanged.
                MnTick.onTick -= OnTick;
                MnTick.onTickFixed -= OnTickFixed;
                MnTick.onTickLate -= OnTickLate;
                MnTick.onTickInterval -= OnTickInterval;
            }
            // The result echoes the requested state.
            return value;
        }
        /// <summary>
        /// The tick methods are empty by default, so a flag that is on without an override
        /// subscribes a no-op.
        /// </summary>
        protected virtual void OnTick()
        {
        }
        protected virtual void OnTickFixed()
        {
        }
        protected virtual void OnTickLate()
        {
        }
        protected virtual void OnTickInterval()
        {
        }
    }
}
