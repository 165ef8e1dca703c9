/*
 * Holds the driving UI references. Awake registers the singleton, starts a new day of statistics
 * and disables the component until Init turns it back on. SetConsole shows exactly one inner and
 * outer console pair.
 */
using UnityEngine;
using UnityEngine.UI;

namespace soltaLix.xProject {
//--------------------------------------------------------------------------------
	public class MnControlUI : Singleton<MnControlUI> {
//--------------------------------------------------------------------------------
		public GameObject refDemoStart;
		public GameObject refSensor;
		public GameObject[] consoleInner;
		public GameObject[] consoleOuter;
		[Header("Mission")]
		public GameObject refMissionOffer;
		public GameObject refMissionSuccess;
//--------------------------------------------------------------------------------
		protected new void Awake() {
			// The new Awake hides the base method, so base.Awake() is called explicitly to keep
			// the singleton's own setup.
			base.Awake();
			Singleton<MnProject>.ins.NewDay();
			this.enabled = false;
		}
//--------------------------------------------------------------------------------
		public void SetSensor(bool value) {
			refSensor.SetActive(value);
		}
//--------------------------------------------------------------------------------
		public void SetConsole(int value) {
			// Both arrays are walked by consoleInner's length, so consoleOuter needs at least as
			// many entries.
			for (int i = 0; i < consoleInner.Length; i++) {
				consoleInner[i].SetActive(false);
				consoleOuter[i].SetActive(false);
			}
			// An out-of-range value throws here, after every console has already been hidden.
			consoleInner[value].SetActive(true);
			consoleOuter[value].SetActive(true);
		}
//--------------------------------------------------------------------------------
		public void Init() {
			Debug.LogWarning("Check Demo Start!!");
			this.enabled = true;
		}
//--------------------------------------------------------------------------------
	}
//--------------------------------------------------------------------------------
}
