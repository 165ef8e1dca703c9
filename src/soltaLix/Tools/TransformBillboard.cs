/*
 * Turns the object's forward axis toward the main camera every frame.
 */
using UnityEngine;

namespace soltaLix.Tools {
	public class TransformBillboard : MonoBehaviour {
		
		void Update () {
			transform.LookAt(Camera.main.transform);
		}
	}
}
