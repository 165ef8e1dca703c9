/*
 * Sets an Image's fillAmount each frame to the smoothed value of the nameAxis input, as computed
 * by the base class.
 */
using UnityEngine;
using UnityEngine.UI;

namespace soltaLix.Visionalize {
	/// <summary>
	/// Fill Image Visionalize.
	/// </summary>
	public class VisionalizeFill : Visionalize {
		private Image image;

		private void Awake() {
			// Needs an Image on the same GameObject.
			image = GetComponent<Image>();
		}

		private void Update() {
			Work();
		}

		private void Work() {
			GetAxis(nameAxis);
			image.fillAmount = valueSmooth;
		}
	}
}
