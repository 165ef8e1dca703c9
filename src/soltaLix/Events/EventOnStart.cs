/*
 * Raises the inherited onCondition event once, when Start runs.
 */
namespace soltaLix.Events {
    using UnityEngine;

    public class EventOnStart : EventOnBase {
        void Start() {
            onCondition.Invoke();
        }
    }
}
