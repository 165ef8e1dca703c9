/*
 * Forwards a string Messenger message on its key to a serialized EventString, with subscription
 * timing decided by the base class.
 */
using UnityEngine;
using soltaLix.xEventClass;

namespace soltaLix.Msn.Listen
{
	public class MsnListenString : MsnListenBase
	{
		public EventString eventString;

		private void OnCall(string value)
		{
			eventString.Invoke(value);
		}
		
		protected override void Register(bool value)
		{
			if(value)
				Messenger<string>.AddListener(key, OnCall);
			else
				Messenger<string>.RemoveListener(key, OnCall);
		}
	}
}
