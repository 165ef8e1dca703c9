/*
 * Sets the texture property named key, on material slot index of this Renderer, to a texture
 * picked at random from the array.
 */
using UnityEngine;

namespace soltaLix.Tool
{
	public class RandomMaterialTexture : MonoBehaviour
	{
		public int index;
		public string key;

		public Texture[] array;

		public void Call()
		{
			GetComponent<Renderer>().materials[index].SetTexture(key, array[Random.Range(0, array.Length)]);
		}
	}
}
