/*
 * Forwards a float Messenger message on its key to a serialized EventFloat, with subscription
 * timing decided by the base class.
 */
using UnityEngine;
using soltaLix.xEventClass;

namespace soltaLix.Msn.Listen
{
	public class MsnListenFloat : MsnListenBase
	{
		public EventFloat eventFloat;

		private void OnCall(float value)
		{
			eventFloat.Invoke(value);
		}
		
		protected override void Register(bool value)
		{
			if(value)
				Messenger<float>.AddListener(key, OnCall);
			else
				Messenger<float>.RemoveListener(key, OnCall);
		}
	}
}
