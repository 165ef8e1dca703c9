/*
 * Declares a Singleton<MnMainCam> subclass with no members of its own.
 */
using UnityEngine;

namespace soltaLix {
	public class MnMainCam : Singleton<MnMainCam> {
		
	}
}
