/*
 * Plays a vehicle's engine sounds from Engine callbacks. Starting plays the start sound, and a
 * second later turns this component and the engine-sound object on. While running, pitch and
 * volume follow motorRPM. After a stop they ease down until the component switches itself and the
 * sound object off.
 */
using UnityEngine;

namespace soltaLix.Vehicle {
	public class EngineEffects : MonoBehaviour {
		Engine engine;

		public xAudioSource engineSound;
		public xAudioSource startSound;
		public xAudioSource killSound;

		float lastPitch;

		void Awake () {
			engine = GetComponent<Engine>();

			engine.onRunningChanged += OnRunningChanged;
			engine.onKill += OnKill;
		}

		void OnRunningChanged() {
			if (engine.isRunning) {
				startSound.target.Play();
				Invoke("SetEngineSound",1f);
			}
		}

		void OnKill() {
			killSound.target.Play();
		}

		void SetEngineSound() {
			// If the engine stopped during that second, this turns everything off instead.
			enabled = engine.isRunning;
			engineSound.gameObject.SetActive(enabled); //GameObjct Deactive
		}

		void FixedUpdate () {
			if (engine.isRunning) {
				lastPitch = engine.motorRPM;
			} else {
				// The target -0.71 lies just past the -0.7 cutoff below, so the easing actually
				// crosses it; easing toward -0.7 itself would only approach it.
				lastPitch = Mathf.Lerp(lastPitch, -0.71F, Time.fixedDeltaTime * 2f);
			}

			engineSound.Pitch(lastPitch);
			engineSound.Volume(lastPitch);

			if (engine.isRunning) {
				return;
			}

			if (lastPitch < -0.7f ) { //Pitch realy End
				enabled = false;
				engineSound.gameObject.SetActive(enabled); //GameObjct Deactive
			}
		}
	}
}
