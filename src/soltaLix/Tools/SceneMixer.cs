/*
 * Pushes the music, objects and ui levels to Singleton<MnMixer>.ins under those same names. This
 * happens at Start and whenever SetMixer is called again.
 */
using UnityEngine;

namespace soltaLix.Tools {
	public class SceneMixer : MonoBehaviour {
		
		public float music = 1;
		public float objects = 1;
		public float ui = 1;
		
		
		public void Start () {
			SetMixer();
		}
		
		public void SetMixer () {
			Singleton<MnMixer>.ins.SetFloat("music", music);
			Singleton<MnMixer>.ins.SetFloat("objects", objects);
			Singleton<MnMixer>.ins.SetFloat("ui", ui);
		}
	}
}
