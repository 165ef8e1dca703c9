/*
 * Chase camera logic: yaw and height each ease toward the target's yaw and the target's y plus
 * height, scaled by their damping and MnTime.unscaledDeltaTime. The camera is then levelled and
 * moved distance units back along its now-horizontal forward axis. Finally it gets the smoothed
 * height and is aimed at the target position plus offset.
 */
using UnityEngine;

namespace soltaLix {
	
	public class SmoothFollow : MonoBehaviour {
		
		public Transform target;
		public Vector3 offset;
		public float distance = 10.0f;
		public float height = 5.0f;
		public float heightDamping = 2.0f;
		public float rotationDamping = 3.0f;
	
		void Update () {
			
			if (target) {
				
				float currentRotationAngle = transform.eulerAngles.y;
				float currentHeight = transform.position.y;
				
				float wantedRotationAngle = target.transform.eulerAngles.y;
				float wantedHeight = target.transform.position.y + height;
				
				// Example: with rotationDamping 3 and a 0.02 step, 6% of the remaining yaw gap
				// closes each frame.
				currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping*MnTime.unscaledDeltaTime);
				currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping*MnTime.unscaledDeltaTime);
		
				transform.eulerAngles = new Vector3(0, currentRotationAngle, 0);
				transform.position = target.transform.position;
				transform.position -= transform.forward * distance;
				
				Vector3 end = transform.position;
				end.y = currentHeight;
				transform.position = end;
				
				transform.LookAt (target.position + offset);
			}
		}
		
		public void SetDistance (float value) {
			distance = value;
		}
	}
}
