/*
 * Sets a UI Text to the string in each (subType, string) message on eventType whose subType
 * matches this component's.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace soltaLix.Msn {
	[Obsolete("Use MsnListenType",false)]
	public class MsnLabel : MsnBase {
		public Text label;

		void Listener(string _subType, string data) {
			if (_subType == subType) {
				label.text = data;
			}
		}

		protected override void Register(bool value)
		{
			if (value) {
				Messenger<string, string>.AddListener(eventType, Listener);
			} else {
				Messenger<string, string>.RemoveListener(eventType, Listener);
			}
		}
	}
}
