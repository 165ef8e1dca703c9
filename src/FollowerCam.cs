/*
 * Keeps a camera a fixed distance behind a Rigidbody target and widens its field of view as the
 * target speeds up. A kinematic target only gets KeepDistance, which re-places the camera along
 * its current rotation. A moving target goes through FollowMoving, which turns the camera toward
 * the direction of travel once local forward speed passes minSpeed.
 */
using UnityEngine;

public class FollowerCam : MonoBehaviour {
	public Rigidbody target;
	Camera cam;
	Vector3 rotationVector;
	
	public float distance = 10.0f;
	public float height = 3.0f;
	
	public float rotationDamping = 1.5f;
	public float heightDamping = 1.5f;
	
	public float zoomRatio = 0.2f;
	public float DefaultFOV = 60.0f;
	
	public float minSpeed = 3.0f;
	
	void Awake() {
		// Detaching from any parent means only this script moves the camera.
		transform.parent = null;
		cam = GetComponent<Camera>();
	}
	
	void Update () {
		if (!target.isKinematic)
			FollowMoving();
		else
			KeepDistance();
	}
	
	void UpdateFov() {
		float tmpSpeed = target.velocity.magnitude;
		// Speed adds to the field of view linearly: with the defaults, 20 units per second gives
		// 60 + 20 * 0.2 = 64 degrees.
		cam.fieldOfView = DefaultFOV + tmpSpeed * zoomRatio;
	}
	
	void FollowMoving() {
		UpdateFov();
		Vector3 tmpVel = target.transform.InverseTransformDirection(target.velocity);
		// Forward motion picks the target's yaw and reverse motion picks yaw plus 180, so the
		// camera looks along the motion. Between -minSpeed and minSpeed, rotationVector keeps the
		// last heading.
		if (tmpVel.z > minSpeed) {
			rotationVector.y = target.transform.eulerAngles.y;
		} else if (tmpVel.z < -minSpeed) {
			rotationVector.y = target.transform.eulerAngles.y + 180.0f;
		}
		
		if (Mathf.Abs(tmpVel.z) > minSpeed) {
			float heihg_transform = target.transform.eulerAngles.x + height;
			float wantedRotationAngle = transform.eulerAngles.x;
			wantedRotationAngle = Mathf.LerpAngle(wantedRotationAngle, heihg_transform, rotationDamping * Time.deltaTime);
			
		
			float wantedRotAngle = rotationVector.y;
			float currentRotationAngle = transform.eulerAngles.y;
			currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotAngle, rotationDamping * Time.deltaTime);
			
			Quaternion currentRotation = Quaternion.Euler(wantedRotationAngle, currentRotationAngle, 0.0f);
		
			transform.rotation = currentRotation;
			transform.position = target.position;
			transform.position -= currentRotation * Vector3.forward * distance;
		} else {
			KeepDistance();
		}
	}
	
	void KeepDistance() {
		transform.position = target.position;
		transform.position -= transform.rotation * Vector3.forward * distance;
	}
	
}
