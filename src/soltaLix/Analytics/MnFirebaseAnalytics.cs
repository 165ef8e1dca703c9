using UnityEngine;

namespace soltaLix.Analytics {
    /// <summary>
    /// Firebase Analytics class.
    /// </summary>
    public class MnFireBaseAnalytics : Singleton<MnFireBaseAnalytics> {
        /// <summary>
        /// Warns once on start that this component is active in the scene.
        /// </summary>
        private void Start() {
            Debug.LogWarning("!FireBaseAnalytics");
        }

        /// <summary>
        /// Log Screen function.
        /// </summary>
        public void LogScreen(string screenName) {
        }
    }
}
