/*
 * On Awake or via Work, sets the main texture of material slot materialIndex to a random entry
 * from array. The integer Random.Range excludes array.Length, so every entry can be chosen.
 */
using UnityEngine;

namespace soltaLix.Tools {
	
	public class RandomTexture : MonoBehaviour {
		
		Renderer rend;
		
		public byte materialIndex;
		public Texture[] array;
		
		
		void Awake () {
			rend = GetComponent<Renderer>();
			Work();
		}
		
		public void Work () {
			if (rend) {
				rend.materials[materialIndex].mainTexture = array[Random.Range(0, array.Length)];
			}
		}
	}
}
