/*
 * Invokes a UnityEvent whenever a single-string message on eventType carries this component's
 * subType.
 */
using UnityEngine;
using UnityEngine.Events;
using System;

namespace soltaLix.Msn {
	[Obsolete("Use MsnListenType",false)]
	public class MsnOnCall : MsnBase {
		public UnityEvent onCall;

		void Listener(string _subType) {
			if (_subType == subType) {
				onCall.Invoke();
			}
		}

		protected override void Register(bool value)
		{
			if (value) {
				Messenger<string>.AddListener(eventType, Listener);
			} else {
				Messenger<string>.RemoveListener(eventType, Listener);
			}
		}
	}
}
