/*
 * Activates or deactivates its GameObject from matching (subType, bool) messages. workDisabled
 * keeps it registered while inactive, so it can turn back on.
 */
using UnityEngine;
using System;

namespace soltaLix.Msn {
	[Obsolete("Use MsnListenType",false)]
	public class MsnSetActive : MsnBase {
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
