/*
 * Relays the I2 Localization event OnLocalizeEvent to the static onLocalize action and wraps
 * ScriptLocalization.Get. Listeners can then react to a language change without referencing I2.
 */
using UnityEngine;
using UnityEngine.UI;

using I2.Loc;
using Action = System.Action;

namespace soltaLix {
    /// <summary>
    /// Mn localize.
    /// </summary>
    public class MnLocalize : Singleton<MnLocalize> {
        /// <summary>
        /// Starts as an empty delegate, so OnLocalize can invoke it with no subscribers.
        /// </summary>
        public static Action onLocalize = delegate { };

        protected void Awake() {
            base.Awake();
            // Paired with the removal in OnDestroy, so the static event never keeps a handler for
            // this object after it is destroyed.
            LocalizationManager.OnLocalizeEvent += OnLocalize;
        }

        private void OnDestroy() {
            LocalizationManager.OnLocalizeEvent -= OnLocalize;
        }

        /// <summary>
        /// Get the specified key.
        /// </summary>
        /// <param name="key">Key.</param>
        public static string Get(string key) {
            // Static; it does not touch the instance.
            return ScriptLocalization.Get(key);
        }

        //__________________________________________________________________________________
        private static void OnLocalize() {
            onLocalize();
        }
    }
}
