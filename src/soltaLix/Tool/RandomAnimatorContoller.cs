/*
 * Gives this object's Animator a controller picked at random from the array. The int overload of
 * Random.Range excludes its upper bound.
 */
using UnityEngine;

namespace soltaLix.Tool
{
	public class RandomAnimatorContoller : MonoBehaviour
	{
		public RuntimeAnimatorController[] array;

		public void Work()
		{
			GetComponent<Animator>().runtimeAnimatorController = array[Random.Range(0, array.Length)];
		}
	}
}
