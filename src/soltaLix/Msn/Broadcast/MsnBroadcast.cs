/*
 * Inspector-callable sender that broadcasts a parameterless Messenger message under the stored key
 * or under a key given at call time.
 */
using UnityEngine;

namespace soltaLix.Msn.Broadcast
{
	public class MsnBroadcast : MsnBroadcastBase
	{
		public void Broadcast()
		{
			Messenger.Broadcast(key);
		}

		public void BroadcastDynamic(string keyDynamic)
		{
			Messenger.Broadcast(keyDynamic);
		}
	}
}
