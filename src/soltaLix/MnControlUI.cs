/*
 * Declares StartStop, Gear and Reset on a Singleton<MnControlUI> subclass; all three bodies are
 * empty, so calling them does nothing.
 */
using UnityEngine;

namespace soltaLix {
	public class MnControlUI : Singleton<MnControlUI> {
		
		public void StartStop () {
		}
		
		
		public void Gear (float val) {
		}
		
		
		public void Reset () {
		}
	}
}
