/*
 * Passes the object payload of matching (subType, object) messages on eventType to an EventObject.
 * Messages with another subType are ignored.
 */
using UnityEngine;
using soltaLix.xEventClass;
using System;

namespace soltaLix.Msn {
	[Obsolete("Use MsnListenType",false)]
	public class MsnOnCallObj : MsnBase {
		public EventObject onCall;

		void Listener(string _subType, object _value) {
			if (_subType == subType) {
				onCall.Invoke(_value);
			}
		}

		protected override void Register(bool value)
		{
			if (value) {
				Messenger<string, object>.AddListener(eventType, Listener);
			} else {
				Messenger<string, object>.RemoveListener(eventType, Listener);
			}
		}
	}
}
