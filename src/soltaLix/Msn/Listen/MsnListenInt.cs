/*
 * Forwards an int Messenger message on its key to a serialized EventInt. The base class decides
 * when to subscribe.
 */
using UnityEngine;
using soltaLix.xEventClass;

namespace soltaLix.Msn.Listen
{
	public class MsnListenInt : MsnListenBase
	{
		public EventInt eventInt;

		private void OnCall(int value)
		{
			eventInt.Invoke(value);
		}
		
		protected override void Register(bool value)
		{
			if(value)
				Messenger<int>.AddListener(key, OnCall);
			else
				Messenger<int>.RemoveListener(key, OnCall);
		}
	}
}
