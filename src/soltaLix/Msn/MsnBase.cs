/*
 * Base for Messenger listeners whose subclasses add or remove their handler in Register.
 * RegisterBase tracks isRegistered, so Register runs only on a real change and never adds a
 * handler twice. With workDisabled, registration starts in Awake and lasts while the object is
 * disabled, until it is destroyed.
 */
using UnityEngine;
using System;

namespace soltaLix.Msn {
	[Obsolete("Use BaseRegister",false)]
	public abstract class MsnBase : MonoBehaviour {
		public string eventType;
		public string subType;
		public bool workDisabled = true;
		protected bool isRegistered;

		void Awake () {
			if (workDisabled) RegisterBase(true);
		}

		void OnEnable () {
			RegisterBase(true);
		}

		void OnDisable() {
			if (!workDisabled) RegisterBase(false);
		}

		void OnDestroy() {
			RegisterBase(false);
		}

		public void RegisterBase(bool value) {
			if (isRegistered != value) {
				Register(value);
				isRegistered = value;
			}
		}

		protected abstract void Register(bool value);
	}
}
