/*
 * Moves the object by speed per unit of the MnTime.deltaTime step, along its own or world axes.
 */
using UnityEngine;

namespace soltaLix.Tools {
	public class TransformTranslate : MonoBehaviour {
		
		public Vector3 speed;
		public Space space = Space.Self;
		
		void Update () {
			transform.Translate(speed * MnTime.deltaTime, space);
		}
	}
}
