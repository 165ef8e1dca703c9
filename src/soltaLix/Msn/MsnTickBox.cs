/*
 * Works as one tick box in a group. SelectThis broadcasts this subType, and every registered box
 * with that subType hides its mark, this one included. That is why the mark is shown only after
 * the broadcast. An empty subType never hides a mark.
 */
using UnityEngine;
using System;

namespace soltaLix.Msn {
	[Obsolete("Use MsnListenType",false)]
	public class MsnTickBox : MsnBase {
		public GameObject checkMark;

		//CallBy ObjectButton
		public void SelectThis() {
			Messenger<string>.Broadcast(eventType, subType);
			checkMark.SetActive(true);
		}

		void Listener(string _subType) {
			if (_subType != string.Empty && _subType == subType) {
				checkMark.SetActive(false);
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
