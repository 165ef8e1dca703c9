/*
 * Points this object's forward axis at the main camera on every frame, in edit mode as well as
 * play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LookAtCam : MonoBehaviour {
	
	
	void Start () {
		Look ();
	}

	
	void Update () {
		Look ();
	}


	void Look () {
		transform.LookAt (Camera.main.transform);
	}
}
