/*
 * When a collider enters this trigger and passes the name and tag filter, its parent transform
 * jumps to pointTeleport's position and rotation.
 */
using UnityEngine;

namespace soltaLix.xProject {
//--------------------------------------------------------------------------------
	public class Teleporter : MonoBehaviour {
		public Transform pointTeleport;
		public string[] otherNames;
		public string[] otherTags;
//--------------------------------------------------------------------------------
		private void OnTriggerEnter(Collider other) {
			if (CheckCollider(other)) {
				// The parent is moved, not the collider. A collider with no parent passes null to
				// Teleport, which then throws.
				Teleport(other.transform.parent);
			}
		}
//--------------------------------------------------------------------------------
		private bool CheckCollider(Collider other) {
			// With both filter lists empty, every collider matches.
			if (otherNames.Length == 0 && otherTags.Length == 0) return true;
			for (int i = 0; i < otherNames.Length; i++) {
				// Names are checked before tags, and the first match accepts the collider.
				if (otherNames[i] == other.name) return true;
			}
			for (int i = 0; i < otherTags.Length; i++) {
				if (otherTags[i] == other.tag) return true;
			}
			return false;
		}
//--------------------------------------------------------------------------------
		private void Teleport(Transform other) {
			other.position = pointTeleport.position;
			other.rotation = pointTeleport.rotation;
		}
//--------------------------------------------------------------------------------
	}
//--------------------------------------------------------------------------------
}
