using UnityEngine;

namespace soltaLix
{
    /// <summary>
    /// Game clock read by every script instead of UnityEngine.Time. The scaled steps are zero
    /// while paused; the unscaled ones keep running, so menus, cameras and fades still move.
    /// </summary>
    public class MnTime : Singleton<MnTime>
    {
        public static bool isPaused;

        /// <summary>
        /// Frame step, for Update.
        /// </summary>
        public static float deltaTime
        {
            get { return isPaused ? 0f : Time.deltaTime; }
        }

        public static float smoothDeltaTime
        {
            get { return isPaused ? 0f : Time.smoothDeltaTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return Time.unscaledDeltaTime; }
        }

        /// <summary>
        /// Physics step, for FixedUpdate.
        /// </summary>
        public static float fixedDeltaTime
        {
            get { return isPaused ? 0f : Time.fixedDeltaTime; }
        }

        public static float unscaledFixedDeltaTime
        {
            get { return Time.fixedUnscaledDeltaTime; }
        }

        /// <summary>
        /// Frame step, for LateUpdate.
        /// </summary>
        public static float lateDeltaTime
        {
            get { return isPaused ? 0f : Time.deltaTime; }
        }

        /// <summary>
        /// Pausing stops the scaled clock (timeScale 0) so physics and scaled waits stop too;
        /// resuming sets timeScale back to 1.
        /// </summary>
        public void SetPause(bool value)
        {
            isPaused = value;
            Time.timeScale = value ? 0f : 1f;
        }
    }
}
