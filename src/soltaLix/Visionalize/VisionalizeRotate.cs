/*
 * Sets the local z rotation to the smoothed axis value in degrees each frame and keeps x and y.
 */
using UnityEngine;
using UnityEngine.UI;

namespace soltaLix.Visionalize {
	/// <summary>
	/// UI Rotate Visionalize.
	/// </summary>
	public class VisionalizeRotate : Visionalize {
		private void Update() {
			Work();
		}

		private void Work() {
            GetAxis(nameAxis);
            // The euler angles are copied to a local, changed, and assigned back as a whole.
            Vector3 euler = transform.localEulerAngles;
            euler.z = valueSmooth;
            transform.localEulerAngles = euler;
		}
	}
}
