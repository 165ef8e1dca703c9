/*
 * Forwards a parameterless Messenger message on its key to a serialized EventUnity. The base class
 * decides when Register adds or removes the OnCall handler.
 */
using UnityEngine;
using soltaLix.xEventClass;

namespace soltaLix.Msn.Listen
{
	public class MsnListen : MsnListenBase
	{
		public EventUnity eventUnity;

		private void OnCall()
		{
			eventUnity.Invoke();
		}

		protected override void Register(bool value)
		{
			if(value)
				Messenger.AddListener(key, OnCall);
			else
				Messenger.RemoveListener(key, OnCall);
		}
	}
}
