using UnityEngine;
using UnityEngine.Audio;

namespace soltaLix {
	/// <summary>
	/// Mn mixer.
	/// </summary>
	public class MnMixer : Singleton<MnMixer> {
		public AudioMixer audioMixer;

		public void SetFloat(string name, float value) {
			// Maps 0..1 to -80..0 dB. For example, 0.5 gives -40 dB and 1 gives 0 dB.
			audioMixer.SetFloat(name, (value - 1) * 80);
		}
	}
}
