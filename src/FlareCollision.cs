/*
 * Each physics step, shows the sprites only when no collider in the mask lies on the line from
 * this object to the main camera.
 */
using UnityEngine;


public class FlareCollision : MonoBehaviour {

	public GameObject sprites;
	public LayerMask mask;

	bool isVisible;

	void FixedUpdate(){

		transform.LookAt(Camera.main.transform);

		float distance = Vector3.Distance (Camera.main.transform.position, this.transform.position);
		isVisible = !Physics.Raycast (transform.position, transform.forward, distance, mask);

		sprites.SetActive (isVisible);


	}
}
