/*
 * Parking sensor. Each physics step it casts rays from the front and back points up to
 * distanceNormal and keeps each side's nearest hit. It turns each side's distance into a 0..1
 * ratio and sets the alarm pitch when the nearer side is within distanceAlarm.
 */
using System;
using UnityEngine;

namespace soltaLix.xProject {
//--------------------------------------------------------------------------------
	public class SensorPark : MonoBehaviour {
		public float distanceNormal = 5;
		public float distanceAlarm = 2.5f;
		public float pitchNormal = 1;
		public float pitchAlarm = 1.2f;
		public LayerMask mask;
		public Transform[] front;
		public Transform[] back;
		[NonSerialized]
		public float ratioFront = 1;
		[NonSerialized]
		public float ratioBack = 1;
		private float distanceSensor;
		private float distanceFront;
		private float distanceBack;
		public AudioSource audioSource;
//--------------------------------------------------------------------------------
		private void FixedUpdate() {
			Work();
		}
//--------------------------------------------------------------------------------
		private void Work() {
			distanceFront = GetMinimum(front);
			// The ratio is 0 at or inside distanceAlarm and 1 at distanceNormal. With 2.5 and 5, a
			// distance of 3.75 gives 0.5.
			ratioFront = Mathf.InverseLerp(distanceAlarm, distanceNormal, distanceFront);
			distanceBack = GetMinimum(back);
			ratioBack = Mathf.InverseLerp(distanceAlarm, distanceNormal, distanceBack);
			distanceSensor = distanceFront;
			if (distanceFront > distanceBack) distanceSensor = distanceBack;
			// Exactly at distanceAlarm already counts as an alarm.
			if (distanceSensor > distanceAlarm) audioSource.pitch = pitchNormal;
			else audioSource.pitch = pitchAlarm;
		}
//--------------------------------------------------------------------------------
		private float GetMinimum(Transform[] points) {
			// The search starts at distanceNormal, so an empty array or no hits gives
			// distanceNormal and a ratio of 1.
			float min = distanceNormal;
			for (int i = 0; i < points.Length; i++) {
				float dist = GetDistance(points[i]);
				if (min > dist) min = dist;
			}
			return min;
		}
//--------------------------------------------------------------------------------
		private float GetDistance(Transform point) {
			RaycastHit info;
			if (Physics.Raycast(point.position, point.forward, out info, distanceNormal, mask)) return info.distance;
			return distanceNormal;
		}
//--------------------------------------------------------------------------------
	}
//--------------------------------------------------------------------------------
}
