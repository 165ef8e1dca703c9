/*
 * Mirrors Unity log messages into an on-screen Text. While enabled it subscribes to
 * Application.logMessageReceived. Each message is filtered by its LogType through the bool flags,
 * and its stack trace is added too when trace is set. The text is kept short by cutting characters
 * from the front. The static Log method writes straight to the Text and skips the type filter.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace soltaLix {
    public class MnDebug : Singleton<MnDebug> {
        public Text textDebug;

        [Header("Log Type")]
        public bool trace;

        public bool error = true;
        public bool assert = true;
        public bool warning = true;
        public bool log = true;
        public bool exception = true;

        /// <summary>
        /// Tracks whether HandleLog is subscribed, so that Awake and OnEnable both calling
        /// Register(true) add it only once.
        /// </summary>
        private bool isRegister;

        protected override void Awake() {
            base.Awake();
            if (!enabled) {
                return;
            }

            Register(true);
        }

        private void OnEnable() {
            Register(true);
        }

        private void OnDisable() {
            Register(false);
        }

        /// <summary>
        /// Repeated calls with the current state return early, so the handler is never added or
        /// removed twice.
        /// </summary>
        private void Register(bool value) {
            if (isRegister == value) {
                return;
            }

            isRegister = value;
            if (isRegister) {
                Application.logMessageReceived += HandleLog;
            } else {
                Application.logMessageReceived -= HandleLog;
            }

            // On registering, this warning is logged after subscribing and so appears in the Text.
            // On unregistering it is logged after removal and does not appear.
            Debug.LogWarning("SetDebug: " + value);
        }

        private bool canLog(LogType type) {
            switch (type) {
                case LogType.Error:
                    return error;

                case LogType.Assert:
                    return assert;

                case LogType.Warning:
                    return warning;

                case LogType.Log:
                    return log;

                case LogType.Exception:
                    return exception;

                default:
                    // Any LogType without a flag is always shown.
                    return true;
            }
        }

        private void HandleLog(string logString, string stackTrace, LogType type) {
            if (!canLog(type)) {
                return;
            }

            HandleLog(logString);
            if (trace) {
                HandleLog(stackTrace);
			}
		}

		private void HandleLog(string logString) {
            textDebug.text += "\n";
            textDebug.text += logString;
            // Only one cut is made per append. For example, 1001 characters drop to 851, and a
            // single long message can leave the text above 1000.
            if (textDebug.text.Length > 1000) {
                textDebug.text = textDebug.text.Remove(0, 150);
            }
        }

        public static void Log(string logString) {
            // Goes through the singleton instance and ignores both the type flags and the
            // registration state.
            ins.HandleLog(logString);
        }
    }
}
