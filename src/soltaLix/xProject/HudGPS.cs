/*
 * Each LateUpdate shows the GPS HUD only while MnGPS has a target. It copies the snapped angle to
 * the arrow and prints the distance rounded up to tens of metres.
 */
using UnityEngine;
using UnityEngine.UI;

namespace soltaLix.xProject {
//--------------------------------------------------------------------------------
	public class HudGPS : MonoBehaviour {
		public GameObject uiGPS;
		public Text textDistance;
		public Transform refArrow;
		public Transform refArrowBack;
//--------------------------------------------------------------------------------
		private void LateUpdate() {
			uiGPS.SetActive(Singleton<MnGPS>.ins.transformTarget);
			if (Singleton<MnGPS>.ins.transformTarget) {
				refArrow.localEulerAngles = Singleton<MnGPS>.ins.eulerGps90;
				// For a distance of 123.4: CeilToInt(12.34) is 13, shown as 130 M. Exactly 120
				// stays 120, and 0 shows 0 M.
				int value = Mathf.CeilToInt(Singleton<MnGPS>.ins.distance * .1f) * 10;
				textDistance.text = value + " M";
				// A snapped angle of 180 means the target is behind, so the back arrow replaces
				// the forward arrow. Any other multiple of 90 shows the forward arrow.
				refArrow.gameObject.SetActive(Singleton<MnGPS>.ins.eulerGps90.z != 180);
				refArrowBack.gameObject.SetActive(Singleton<MnGPS>.ins.eulerGps90.z == 180);
			}
		}
//--------------------------------------------------------------------------------
	}
//--------------------------------------------------------------------------------
}
