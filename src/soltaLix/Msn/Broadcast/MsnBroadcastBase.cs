/*
 * Shared base that gives every broadcaster the Messenger key it sends on.
 */
using UnityEngine;

namespace soltaLix.Msn.Broadcast
{
	public class MsnBroadcastBase : MonoBehaviour
	{
		public string key;
	}
}
