/*
 * Each time it is enabled, this drops the AudioSource to silence, and FixedUpdate then eases it
 * back toward the volume captured in Awake.
 */
using UnityEngine;

namespace soltaLix {
	public class VolumeLerp : MonoBehaviour {
		AudioSource source;
		float target;

		public float speed = 0.1f;

		void Awake() {
			source = GetComponent<AudioSource>();
			target = source.volume;
		}

		void FixedUpdate() {
			source.volume = Mathf.Lerp(source.volume, target, MnTime.unscaledDeltaTime * speed);
		}

		void OnEnable() {
			source.volume = 0f;
		}
	}
}
