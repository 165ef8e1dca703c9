/*
 * Exposes a toggle for the target's active state by passing the target to
 * ExtGameObject.ToggleActive.
 */
using UnityEngine;

namespace soltaLix
{
    public class xGameObject : MonoBehaviour
    {
        public GameObject target;
        public void ToggleActive() { ExtGameObject.ToggleActive(target); }
    }
}
