/*
 * On Awake, subscribes every MsnListenBase on this object and its descendants through SetAwake,
 * including inactive ones by default. On OnDestroy it unsubscribes them.
 */
using UnityEngine;
using soltaLix.Msn.Listen;

namespace soltaLix.Msn.Register
{
	public class MsnRegisterChild : MonoBehaviour
	{
		public bool registerInactive = true;

		void Awake()
		{
			Register(true);
		}

		void OnDestroy()
		{
			Register(false);
		}

		private void Register(bool value)
		{
			var childs = GetComponentsInChildren<MsnListenBase>(registerInactive);

			for(int i=0; i<childs.Length; i++)
			{
				childs[i].SetAwake(value);
			}
		}
	}
}
