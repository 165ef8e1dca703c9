/*
 * Each call to AllowNext hides every object in refs and shows the next one in cyclic order.
 */
using UnityEngine;
using soltaLix.Tween;

namespace soltaLix.xProject {
//--------------------------------------------------------------------------------
	public class TrafficLightGroup : MonoBehaviour {
		public GameObject[] refs;
		private int valueCurrent;
//--------------------------------------------------------------------------------
		public void AllowNext() {
			for (int i = 0; i < refs.Length; i++) {
				refs[i].SetActive(false);
			}

			// The field is incremented and then wrapped: with 3 refs and valueCurrent 2, it
			// becomes 3 and Repeat makes it 0. Because it starts at 0, the first call shows index
			// 1.
			valueCurrent = (int)Mathf.Repeat(++valueCurrent, refs.Length);
			refs[valueCurrent].SetActive(true);
		}
//--------------------------------------------------------------------------------
	}
//--------------------------------------------------------------------------------
}
