/*
 * Unloads unused assets, then loads everything under each listed Resources path and logs how many
 * objects each path returned.
 */
using UnityEngine;

namespace soltaLix.Tool
{
	public class LoadResource : MonoBehaviour
	{
		public string[] array;

		public void Call()
		{
			Resources.UnloadUnusedAssets();

			for(int i=0; i<array.Length; i++)
			{
				Object[] all = Resources.LoadAll(array[i]);
				Debug.Log("Loaded " + array[i] + ": " + all.Length);
			}
		}
	}
}
