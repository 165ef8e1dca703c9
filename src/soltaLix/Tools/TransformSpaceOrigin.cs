/*
 * Once this object's squared distance from the origin reaches distance, shifts
 * Singleton<MnSpace>.ins's transform by minus this object's position. Because the check uses the
 * squared distance, the default of 1000 triggers at about 31.6 units.
 */
using UnityEngine;

namespace soltaLix.Tools {
	
	public class TransformSpaceOrigin : MonoBehaviour {
		
		public float distance = 1000;
		
		void FixedUpdate () {
			
			if (transform.position.sqrMagnitude < distance) return;
			
			Singleton<MnSpace>.ins.transform.Translate(-transform.position);
		}
	}
}
