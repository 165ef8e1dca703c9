/*
 * Each physics step while a target is set, this measures the distance from the current transform
 * to the target and turns the current transform to face it. It then snaps the negated local yaw to
 * a multiple of 90 in the range 0 to 360. The current transform must be assigned first, which
 * ArrowGps does.
 */
using UnityEngine;

namespace soltaLix.xProject {
//--------------------------------------------------------------------------------
	public class MnGPS : Singleton<MnGPS> {
		public Transform transformTarget;
		public Transform transformCurrent;
		public float distance;
		public Vector3 eulerGps;
		public Vector3 eulerGps90;
//--------------------------------------------------------------------------------
		private void FixedUpdate() {
			if (!transformTarget) return;
			General();
			DirectionRelative();
		}
//--------------------------------------------------------------------------------
		private void General() {
			distance = Vector3.Distance(transformCurrent.position, transformTarget.position);
			// LookAt turns the current transform itself, so the yaw read next is the bearing
			// toward the target.
			transformCurrent.LookAt(transformTarget);
		}
//--------------------------------------------------------------------------------
		private void DirectionRelative() {
			this.eulerGps.z = -transformCurrent.localEulerAngles.y;
			// Example: a local yaw of 100 gives z = -100; -100/90 rounds to -1, giving -90. Repeat
			// then maps -90 to 270.
			this.eulerGps90.z = Mathf.RoundToInt(this.eulerGps.z / 90f) * 90f;
			this.eulerGps90.z = Mathf.Repeat(this.eulerGps90.z, 360);
		}
//--------------------------------------------------------------------------------
	}
//--------------------------------------------------------------------------------
}
