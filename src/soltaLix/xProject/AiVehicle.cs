/*
 * Moves a vehicle forward along its local z axis. FixedUpdate eases the current speed toward a
 * target set through AddSpeedRatio, and LateUpdate turns that speed into this frame's distance.
 * Each transform in ax is rotated on x in proportion to that distance.
 */
using UnityEngine;

namespace soltaLix.xProject {
//--------------------------------------------------------------------------------
	public class AiVehicle : MonoBehaviour {
		private float speedRatio;
		private float speedTarget;
		private float speedCurrent;
		[Header("Refs")]
		public float axRotationMultiplier;
		public Transform[] ax;
		private Vector3 vectorSpeed;
		private Vector3 vectorAx;
		#region Speed
		[Header("Speed")]
		public float speedMax = 10f;
		public float speedLerp = 4f;
//--------------------------------------------------------------------------------
		void Start() {
		}

		private void FixedUpdate() {
			LerpSpeed();
		}

		private void LateUpdate() {
			Drive();
		}
		private void LerpSpeed() {
			speedCurrent = Mathf.Lerp(speedCurrent, speedTarget, MnTime.fixedDeltaTime * speedLerp);
		}
		private void Drive() {
			vectorSpeed.z = speedCurrent * MnTime.lateDeltaTime;
			transform.Translate(vectorSpeed);
			vectorAx.x = axRotationMultiplier * vectorSpeed.z;
			for (int i = 0; i < ax.Length; i++) {
				ax[i].Rotate(vectorAx);
			}
		}
		#endregion

		public void AddSpeedRatio(float ratio) {
			speedRatio += ratio;
			// The ratio accumulates across calls: with speedMax 10, two calls of 0.5 make the
			// target 10, and a later call of -1 brings it back to 0.
			speedTarget = speedMax * speedRatio;
		}
		#region Collide
		public void Collided() {
			// The int overload of Random.Range excludes its upper bound, so the jump is 2 or 3
			// units forward.
			transform.Translate(Vector3.forward * Random.Range(2, 4));
		}
		#endregion
	}
//--------------------------------------------------------------------------------
}
