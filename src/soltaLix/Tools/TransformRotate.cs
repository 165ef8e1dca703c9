/*
 * TransformRotate spins its object by speed degrees per unit of the MnTime.deltaTime step, around
 * its own or world axes. SetActive passes calls to gameObject.SetActive through parameterless True
 * and False methods and a bool Value method.
 */
using UnityEngine;

namespace soltaLix.Tools {
	public class TransformRotate : MonoBehaviour {
		
		public Vector3 speed;
		public Space space = Space.Self;
		
		void Update () {
			transform.Rotate(speed * MnTime.deltaTime, space);
		}
	}
	
	public class SetActive : MonoBehaviour {
		
		#region compability
		
        public void Value (bool value) {
            gameObject.SetActive(value);
        }
		
		public void True () {
			gameObject.SetActive(true);
		}
		
		public void False () {
			gameObject.SetActive(false);
		}
		
		#endregion
	}
}
