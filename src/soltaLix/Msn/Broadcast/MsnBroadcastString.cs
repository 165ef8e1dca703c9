/*
 * Broadcasts a string Messenger message on the stored key, carrying either the inspector value or
 * one passed at call time.
 */
using UnityEngine;

namespace soltaLix.Msn.Broadcast
{
	public class MsnBroadcastString : MsnBroadcastBase
	{
		public string value;

		public void Broadcast()
		{
			Messenger<string>.Broadcast(key, value);
		}

		public void BroadcastDynamic(string valueDynamic)
		{
			Messenger<string>.Broadcast(key, valueDynamic);
		}
	}
}
