/*
 * Each frame colors the front and back indicator images between color[0], for an obstacle within
 * alarm range, and color[1], for a clear side. It uses the avatar's parking sensor ratios and
 * needs at least two colors and two images.
 */
using UnityEngine;
using UnityEngine.UI;

namespace soltaLix.xProject {
//--------------------------------------------------------------------------------
	public class SensorUI : MonoBehaviour {
		public Color[] color;
		public Image[] image;
//--------------------------------------------------------------------------------
		private void Update() {
			image[0].color = Color.Lerp(color[0], color[1], Singleton<MnAvatar>.ins.refBody.sensorPark.ratioFront);
			image[1].color = Color.Lerp(color[0], color[1], Singleton<MnAvatar>.ins.refBody.sensorPark.ratioBack);
		}
//--------------------------------------------------------------------------------
	}
//--------------------------------------------------------------------------------
}
