namespace soltaLix.Events {
    using UnityEngine;
    using UnityEngine.Events;

    /// <summary>
    /// Base of the EventOn* relays: each subclass decides when onCondition fires.
    /// </summary>
    public abstract class EventOnBase : MonoBehaviour {
        public UnityEvent onCondition = new UnityEvent();
    }
}
