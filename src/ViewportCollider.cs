/*
 * Enables this collider only while the object's position lies strictly inside the parent camera's
 * viewport. It checks once in Start and again whenever CheckVisible is called.
 */
using UnityEngine;

public class ViewportCollider : MonoBehaviour {
	Camera cam;
	Collider coll;

	void Start () {
		cam = GetComponentInParent<Camera>();
		coll = GetComponent<Collider>();

		CheckVisible();
	}


	public void CheckVisible() {
		if (!cam) return;
		coll.enabled = isVisible();
	}

	bool isVisible() {
		Vector3 viewportPos = cam.WorldToViewportPoint(transform.position);

		return viewportPos.x > 0f && viewportPos.x < 1f && viewportPos.y > 0f && viewportPos.y < 1f;
	}
}
