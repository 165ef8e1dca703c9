/*
 * Turns this object's forward axis toward target in LateUpdate, after Update callbacks have run.
 */
using UnityEngine;

public class LookAt : MonoBehaviour {
	
	public Transform target;
	
	void LateUpdate () {
		this.transform.LookAt(target);
	}
}
