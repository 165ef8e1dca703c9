/*
 * Single entry point that game code calls for analytics.
 */
using UnityEngine;

using soltaLix.Analytics;

namespace soltaLix {
    /// <summary>
    /// Mn analytics.
    /// </summary>
    public class MnAnalytics : Singleton<MnAnalytics> {
        public void LogScreen(string screenName) {
            // Screen views are passed on to the MnGoogleAnalytics singleton, which must already
            // exist. MnLoader calls this after each scene load with the active scene's name.
            MnGoogleAnalytics.ins.LogScreen(screenName);
        }

        public void LogEvent(string eventName, string parameterName, string parameterValue) {
        }

        public void LogEvent(string eventName, string parameterName, int parameterValue) {
        }

        public void LogEvent(string eventName, float parameterName, string parameterValue) {
        }

        public void LogEvent(string eventName, float parameterName, int parameterValue) {
        }
    }
}
