/*
 * Only the arrow on the locally owned body takes part in GPS. It registers itself as MnGPS's
 * current transform and enables MnGPS.
 */
using UnityEngine;

namespace soltaLix.xProject {
//--------------------------------------------------------------------------------
	public class ArrowGps : MonoBehaviour {
//--------------------------------------------------------------------------------
		private void Start() {
			RefBody refBody = GetComponentInParent<RefBody>();
			// An arrow on a body that is not mine disables itself and leaves MnGPS untouched.
			if (!refBody.isMine) { this.enabled = false; return; }
			Singleton<MnGPS>.ins.transformCurrent = transform;
			Singleton<MnGPS>.ins.enabled = true;
		}
//--------------------------------------------------------------------------------
	}
//--------------------------------------------------------------------------------
}
