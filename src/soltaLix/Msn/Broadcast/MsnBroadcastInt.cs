/*
 * Broadcasts an int Messenger message on the stored key, carrying either the inspector value or a
 * value passed at call time.
 */
using UnityEngine;

namespace soltaLix.Msn.Broadcast
{
	public class MsnBroadcastInt : MsnBroadcastBase
	{
		public int value;

		public void Broadcast()
		{
			Messenger<int>.Broadcast(key, value);
		}

		public void BroadcastDynamic(int valueDynamic)
		{
			Messenger<int>.Broadcast(key, valueDynamic);
		}
	}
}
