using UnityEngine;

namespace soltaLix {
	
	/// <summary>
	/// Keeps distance behind the target's yaw, eases height and yaw, and aims at target plus
	/// offset.
	/// </summary>
	public class SmoothFollow : MonoBehaviour {
		
		public Transform target;
		public Vector3 offset;
		public float distance = 10.0f;
		public float height = 5.0f;
		public float heightDamping = 2.0f;
		public float rotationDamping = 3.0f;
	
		void Update () {
			
			if (target) {
				
				float wantedRotationAngle = transform.eulerAngles.y;
				float wantedHeight = transform.position.y;
				
				float currentRotationAngle = target.transform.eulerAngles.y;
				float currentHeight = target.transform.position.y + height;
				
				wantedRotationAngle = Mathf.LerpAngle(wantedRotationAngle, currentRotationAngle, rotationDamping*MnTime.unscaledDeltaTime);
				wantedHeight = Mathf.Lerp(wantedHeight, currentHeight, heightDamping*MnTime.unscaledDeltaTime);
		
				// Pitch and roll are zeroed so the backward offset stays level. Height is applied
				// separately below.
				transform.eulerAngles = new Vector3(0, wantedRotationAngle, 0);
				transform.position = target.transform.position;
				transform.position -= transform.forward * distance;
				
				Vector3 end = transform.position;
				// Only y is eased; x and z snap to the follow position every frame.
				end.y = wantedHeight;
				transform.position = end;
				
				// Aiming last overrides the level rotation set above.
				transform.LookAt (target.position + offset);
			}
		}
		
		public void SetDistance (float value) {
			distance = value;
		}
	}
}
