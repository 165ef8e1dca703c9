using UnityEngine;

public class ViewportCollider : MonoBehaviour {
	Camera cam;
	Collider coll;

	void Start () {
		cam = GetComponentInParent<Camera>();
		coll = GetComponent<Collider>();

		CheckVisible();
	}


	/// <summary>
	/// The collider is on only while this position lies strictly inside the viewport, 0..1
	/// exclusive. It is checked once at Start; call again after the camera moves.
	/// </summary>
	public void CheckVisible() {
		if (!cam) return;
		coll.enabled = isVisible();
	}

	bool isVisible() {
		Vector3 cameraSpacePos = cam.WorldToViewportPoint(transform.position);

		return cameraSpacePos.x > 0f && cameraSpacePos.x < 1f && cameraSpacePos.y > 0f && cameraSpacePos.y < 1f;
	}
}
