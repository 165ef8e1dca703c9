/*
 * Broadcasts a float Messenger message on the stored key, carrying either the inspector value or
 * one passed at call time.
 */
using UnityEngine;

namespace soltaLix.Msn.Broadcast
{
	public class MsnBroadcastFloat : MsnBroadcastBase
	{
		public float value;

		public void Broadcast()
		{
			Messenger<float>.Broadcast(key, value);
		}

		public void BroadcastDynamic(float valueDynamic)
		{
			Messenger<float>.Broadcast(key, valueDynamic);
		}
	}
}
