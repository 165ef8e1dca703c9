/*
 * Makes objects that share an eventType and subType mutually exclusive. Toggle first broadcasts
 * false, deactivating every registered match including itself, then reactivates its own object, so
 * only it stays active.
 */
using UnityEngine;
using System;

namespace soltaLix.Msn {
	public class MsnToggle : MsnBase {
		[Obsolete("Use MsnListenType",false)]
		public void Toggle() {
			Messenger<string, bool>.Broadcast(eventType, subType, false);
			gameObject.SetActive(true);
		}

		void Listener(string _subType, bool data) {
			if (_subType == subType) {
				gameObject.SetActive(data);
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
