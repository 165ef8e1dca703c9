using UnityEngine;
using UnityEngine.Events;
using System;

namespace soltaLix.Msn {
	[Obsolete("Use MsnListenType",false)]
	public class MsnOnPausePhysics : MsnBase {
		public bool isPaused;
		public MonoBehaviour[] scripts;
		public UnityEvent onPause;
		public UnityEvent onUnPause;

		Rigidbody rigid;
		Vector3 velocity;
		Vector3 angularVelocity;

		void OnEnable () {
			rigid = GetComponent<Rigidbody>();
			// This OnEnable hides MsnBase's, so it registers here too (workDisabled false relies on it).
			RegisterBase(true);
		}

		/// <summary>
		/// Called directly or through the bool event: true freezes, false restores.
		/// </summary>
		public void Pause(bool value) {
			isPaused = value;

			if (rigid) {
				if (isPaused) {
					// Velocities are kept so that unpausing resumes the motion it had when paused.
					velocity = rigid.velocity;
					angularVelocity = rigid.angularVelocity;
				} else {
					// A kinematic body ignores velocity, so it is released before the restore.
					rigid.isKinematic = false;
					rigid.velocity = velocity;
					rigid.angularVelocity = angularVelocity;
				}
				rigid.isKinematic = isPaused; //Freeze
			}
			// Every listed script is switched with the pause state, so entries must be non-null.
			foreach (MonoBehaviour sc in scripts) {
				sc.enabled = !isPaused;
			}

			if (isPaused) {
				onPause.Invoke();
			} else {
				onUnPause.Invoke();
			}
		}

		void Listener(string _subType, bool _value) {
			if (_subType == subType) {
				Pause(_value);
			}
		}

		protected override void Register(bool value)
		{
			if (value) {
				Messenger<string, bool>.AddListener(eventType, Listener);
			} else {
				Messenger<string, bool>.RemoveListener(eventType, Listener);
			}
		}
	}
}
