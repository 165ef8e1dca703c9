/*
 * Eases the camera's rotation toward the target's rotation and keeps it distance units back along
 * its own forward axis. It also widens the field of view with how far the target moved since the
 * last frame.
 */
using soltaLix.Math;
using UnityEngine;

namespace soltaLix {
	public class SmoothFreeCam : MonoBehaviour {
		
		public Transform target;
		
		public float distance = 5;
		public float rotDamp = 5;
		
		Vector3 lastPos;
		float speed;
		
		void Start () {
			lastPos = target.position;
		}
		
		void Update () {
			Rotation();
			Distance();
			Fov();
		}
		
		void Rotation () {
			transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, rotDamp*MnTime.unscaledDeltaTime);
		}
		
		void Distance () {
			transform.position = target.position;
			transform.position -= transform.forward * distance;
		}
		
		void Fov(){
			speed = (target.position - lastPos).magnitude/MnTime.unscaledDeltaTime;
			lastPos = target.position;
			// Example: a scaled speed of 50 gives 60 + 10 = 70 degrees. Lerp clamps its factor, so
			// the field of view stays at 80 from a scaled speed of 100 upward.
			speed *= 3.6f;
			GetComponent<Camera>().fieldOfView = 60 + Mathf.Lerp(0,20,speed/100);
		}
	}
}
