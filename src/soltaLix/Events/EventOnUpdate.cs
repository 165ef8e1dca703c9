/*
 * Raises the inherited onCondition event every frame from Update.
 */
namespace soltaLix.Events {
    using UnityEngine;

    public class EventOnUpdate : EventOnBase {
        void Update() {
            onCondition.Invoke();
        }
    }
}
