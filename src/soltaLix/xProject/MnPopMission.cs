using UnityEngine;
using UnityEngine.UI;
using soltaLix.Asset;

namespace soltaLix.xProject {
//--------------------------------------------------------------------------------
	public class MnPopMission : Singleton<MnPopMission> {
//--------------------------------------------------------------------------------
	}
//--------------------------------------------------------------------------------
}
