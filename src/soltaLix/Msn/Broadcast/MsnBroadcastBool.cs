/*
 * Broadcasts a bool Messenger message on the stored key, carrying either the inspector value or a
 * value passed at call time.
 */
using UnityEngine;

namespace soltaLix.Msn.Broadcast
{
	public class MsnBroadcastBool : MsnBroadcastBase
	{
		public bool value;

		public void Broadcast()
		{
			Messenger<bool>.Broadcast(key, value);
		}

		public void BroadcastDynamic(bool valueDynamic)
		{
			Messenger<bool>.Broadcast(key, valueDynamic);
		}
	}
}
