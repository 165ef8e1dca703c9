/*
 * Sends one Messenger message on eventType when Broadcast is called, typically from a UI event.
 * The chosen type decides the payload: None sends the event name alone, and each other type sends
 * subType plus its matching field.
 */
using UnityEngine;
using System;

namespace soltaLix.Msn {
	[Obsolete("For NGUI referancing, Not need anymore > Use Broadcast.MsnBrodcastType",false)]
	public class MsnBroadcast : MonoBehaviour {
		public string eventType;
		public string subType;

		public ParameterType type;
		public bool bool_;
		public int int_;
		public float float_;
		public string string_;


		public enum ParameterType {
			None,
			Bool,
			Int,
			Float,
			String
		}

		public void Broadcast() {
			if (type == ParameterType.None) {
				// No subType is sent here, so only listeners registered without arguments receive
				// it.
				Messenger.Broadcast(eventType);
			} else if (type == ParameterType.Bool) {
				Messenger<string, bool>.Broadcast(eventType, subType, bool_);
			} else if (type == ParameterType.Int) {
				Messenger<string, int>.Broadcast(eventType, subType, int_);
			} else if (type == ParameterType.Float) {
				Messenger<string, float>.Broadcast(eventType, subType, float_);
			} else if (type == ParameterType.String) {
				Messenger<string, string>.Broadcast(eventType, subType, string_);
			}
		}
	}
}
