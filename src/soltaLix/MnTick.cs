/*
 * Relays Unity's Update, FixedUpdate and LateUpdate to static callbacks. From Start it fires
 * onTickInterval at once and then every interval seconds of real time, unaffected by timeScale.
 */
using System.Collections;
using UnityEngine;

namespace soltaLix {
	public class MnTick : Singleton<MnTick> {
		public static System.Action onTick = () => {};
		public static System.Action onTickFixed = () => {};
		public static System.Action onTickLate = () => {};
		public static System.Action onTickInterval = () => {};
		public float interval = 1;

		private void Start() {
			StartCoroutine(IntervalUpdate());
		}

		private void Update() {
			onTick();
		}

		private void FixedUpdate() {
			onTickFixed();
		}

		private void LateUpdate() {
			onTickLate();
		}
		
		private IEnumerator IntervalUpdate() {
			while (true) {
				onTickInterval();
				yield return new WaitForSecondsRealtime(interval);
			}
		}
	}

}
