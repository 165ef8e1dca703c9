/*
 * On Awake, keeps this GameObject alive across scene loads unless dontDestroy is cleared in the
 * inspector.
 */
using UnityEngine;
using UnityEngine.UI;

namespace soltaLix.Tool
{
	public class DontDestroyOnLoad : MonoBehaviour
	{
		public bool dontDestroy = true;

		void Awake()
		{
			if(dontDestroy)
			{
				GameObject.DontDestroyOnLoad(gameObject);
			}
		}
	}
}
