/*
 * On Awake or when Work is called, replaces material slot materialIndex with a random entry from
 * array.
 */
using UnityEngine;

namespace soltaLix.Tools {
	
	public class RandomMaterial : MonoBehaviour {
		
		Renderer rend;
		
		public byte materialIndex;
		public Material[] array;
		
		
		void Awake () {
			rend = GetComponent<Renderer>();
			Work();
		}
		
		public void Work () {
			if (rend) {
				// The materials array is a copy, so the edited array must be assigned back before
				// the swap takes effect.
				Material[] materials = rend.materials;
				materials[materialIndex] = array[Random.Range(0, array.Length)];
				rend.materials = materials;
			}
		}
	}
}
