/*
 * While enabled, checks every two seconds and plays a random clip from the array if the
 * AudioSource is enabled and not already playing.
 */
using UnityEngine;

namespace soltaLix.Tool
{
	public class RandomAudioClip : MonoBehaviour
	{
		private AudioSource audioSource;

		public AudioClip[] array;

		void Awake()
		{
			audioSource = GetComponent<AudioSource>();
		}

		void OnEnable()
		{
			// The first check runs immediately and then repeats every 2 seconds. OnDisable cancels
			// it by method name.
			InvokeRepeating("PlayRandom", 0, 2);
		}

		void OnDisable()
		{
			CancelInvoke("PlayRandom");
		}

		private void PlayRandom()
		{
			if(!audioSource.enabled)
				return;
			if(audioSource.isPlaying)
				return;

			audioSource.clip = array[Random.Range(0, array.Length)];
			audioSource.Play();
		}
	}
}
