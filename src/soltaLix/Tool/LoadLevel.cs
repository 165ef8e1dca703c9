/*
 * Forwards scene loads, by build index or by name, to the MnLoader singleton, always passing true
 * as the second argument.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace soltaLix.Tool
{
	public class LoadLevel : MonoBehaviour
	{
		public void Load(int level)
		{
			Singleton<MnLoader>.ins.LoadLevel(level, true);
		}

		public void Load(string level)
		{
			Singleton<MnLoader>.ins.LoadLevel(level, true);
		}
	}
}
