using UnityEngine;

namespace soltaLix.Tool
{
	public class RandomMaterial : MonoBehaviour
	{
		public int index;

		public Material[] array;

		public void Work()
		{
			// The materials getter returns a copy, so slot 0 changes only once the array is
			// assigned back.
			Material[] materials = GetComponent<Renderer>().materials;
			materials[0] = array[Random.Range(0, array.Length)];
			GetComponent<Renderer>().materials = materials;
		}
	}
}
