/*
 * Sets a UI Slider's value from the float in each (subType, float) message on eventType whose
 * subType matches this component's.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace soltaLix.Msn {
	[Obsolete("Use MsnListenType",false)]
	public class MsnSlider : MsnBase {
		public Slider slider;

		void Listener(string _subType, float data) {
			if (_subType == subType) {
				slider.value = data;
			}
		}

		protected override void Register(bool value)
		{
			if (value) {
				Messenger<string, float>.AddListener(eventType, Listener);
			} else {
				Messenger<string, float>.RemoveListener(eventType, Listener);
			}
		}
	}
}
