/*
 * Maps a normalized value onto the target's volume and pitch ranges.
 */
using UnityEngine;

namespace soltaLix
{
    public class xAudioSource : MonoBehaviour
    {
        public AudioSource target;
        public float volumeMin = 0;
        public float volumeMax = 1;
        public float pitchMin = 1;
        public float pitchMax = 1;

        /// <summary>
        /// The lerp is unclamped: with a 0 to 1 volume range, 0.5 gives 0.5 and 1.5 gives 1.5.
        /// </summary>
        public void Volume(float value) { target.volume = Mathf.LerpUnclamped(volumeMin, volumeMax, value); }
        public void Pitch(float value) { target.pitch = Mathf.LerpUnclamped(pitchMin, pitchMax, value); }
    }
}
