/*
 * Eases position and rotation toward target each frame by lerpSpeed times the MnTime.deltaTime
 * step. For example, lerpSpeed 5 with a 0.02 step closes 10% of the gap per frame, and a lerpSpeed
 * of 0 never moves the object.
 */
using UnityEngine;

namespace soltaLix.Tools {
	public class TransformFollow : MonoBehaviour {
		
		public Transform target;
		public float lerpSpeed;
		
		void Update () {
			transform.position = Vector3.Lerp (transform.position, target.position, lerpSpeed * MnTime.deltaTime);
			transform.rotation = Quaternion.Lerp (transform.rotation, target.rotation, lerpSpeed * MnTime.deltaTime);
		}
	}
}
