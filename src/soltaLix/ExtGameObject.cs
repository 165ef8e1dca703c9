/*
 * Extension flipping a GameObject's own activeSelf flag, whatever its parents' state.
 */
namespace soltaLix
{
    using UnityEngine;

	public static class ExtGameObject
    {
        public static void ToggleActive(this GameObject gameObject)
        {
            gameObject.SetActive(!gameObject.activeSelf);
        }
    }
}
