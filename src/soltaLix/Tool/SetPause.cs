/*
 * Forwards a pause on/off flag to SetPause on the MnTime singleton.
 */
using UnityEngine;

namespace soltaLix.Tool
{
	public class SetPause : MonoBehaviour
	{
		public void Set(bool value)
		{
			Singleton<MnTime>.ins.SetPause(value);
		}
	}
}
