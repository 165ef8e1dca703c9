/*
 * Each frame moves a displayed RPM toward the avatar controller's engine RPM, closing about
 * deltaTime × 10 of the gap. It feeds the tween that value's position between valueMin and
 * valueMax.
 */
using UnityEngine;
using soltaLix.Tween;

namespace soltaLix.xProject.Panel {
//--------------------------------------------------------------------------------
	public class PanelRPM : MonoBehaviour {
		public float valueMin;
		public float valueMax;
		private float valueCurrent;
		public TweenBase tween;
//--------------------------------------------------------------------------------
		private void Update() {
			valueCurrent = Mathf.Lerp(valueCurrent, Singleton<MnAvatar>.ins.controller.engineRPM, MnTime.deltaTime * 10f);
			// InverseLerp clamps the result to 0..1. With min 0 and max 8000, a value of 2000
			// gives 0.25.
			tween.SetBaseRatio(Mathf.InverseLerp(valueMin, valueMax, valueCurrent));
		}
//--------------------------------------------------------------------------------
	}
//--------------------------------------------------------------------------------
}
