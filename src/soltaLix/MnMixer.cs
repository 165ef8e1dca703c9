/*
 * Sets exposed AudioMixer parameters. SetFloat maps a linear value to decibels, and the two
 * Messenger listeners apply a decibel level unchanged.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace soltaLix {
	/// <summary>
	/// Mn mixer.
	/// </summary>
	public class MnMixer : Singleton<MnMixer> {
		public AudioMixer audioMixer;

		public void SetFloat(string name, float value) {
			// Maps 0..1 to -80..0 dB linearly. For example, 1 gives 0, 0.5 gives -40 and 0 gives
			// -80.
			audioMixer.SetFloat(name, (value - 1) * 80);
		}

		// ToggleMusic and ToggleEffect send the level in dB: 0 on, -80 muted.
		private void OnEnable() {
			// Added here and removed in OnDisable, so a disabled mixer ignores these messages.
			Messenger<float>.AddListener("MasterMusic", SetMusic);
			Messenger<float>.AddListener("MasterEffect", SetEffect);
		}

		private void OnDisable() {
			Messenger<float>.RemoveListener("MasterMusic", SetMusic);
			Messenger<float>.RemoveListener("MasterEffect", SetEffect);
		}

		private void SetMusic(float value) {
			audioMixer.SetFloat("MasterMusic", value);
		}

		private void SetEffect(float value) {
			audioMixer.SetFloat("MasterEffect", value);
		}
	}
}
