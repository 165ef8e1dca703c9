/*
 * Forwards a bool Messenger message on its key to a serialized EventBool. The base class decides
 * when to subscribe.
 */
using UnityEngine;
using soltaLix.xEventClass;

namespace soltaLix.Msn.Listen
{
	public class MsnListenBool : MsnListenBase
	{
		public EventBool eventBool;

		private void OnCall(bool value)
		{
			eventBool.Invoke(value);
		}
		
		protected override void Register(bool value)
		{
			if(value)
				Messenger<bool>.AddListener(key, OnCall);
			else
				Messenger<bool>.RemoveListener(key, OnCall);
		}
	}
}
