using UnityEngine;

namespace soltaLix.Multi {
    /// <summary>
    /// The control inputs of an avatar, written by whoever drives it (local input or a remote
    /// player) and read by the engine below it: horizontal steers, vertical is throttle (negative
    /// backwards), jump brakes.
    /// </summary>
    public class AvatarEngine : MonoBehaviour {
        public float horizontal;
        public float vertical;
        public float jump;
    }
}
