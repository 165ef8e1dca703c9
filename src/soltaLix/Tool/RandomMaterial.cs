using UnityEngine;

namespace soltaLix.Tool
{
	public class RandomMaterial : MonoBehaviour
	{
		public int index;

		public Material[] array;

		public void Work()
		{
			// The materials getter returns a copy, so slot index changes only once the array is
			// assigned back.
			Material[] materials = GetComponent<Renderer>().materials;
			materials[index] = array[Random.Range(0, array.Length)];
			GetComponent<Renderer>().materials = materials;
		}
	}
}
