using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace soltaLix {
	/// <summary>
	/// Mn event system.
	/// </summary>
	public class MnEventSystem : Singleton<MnEventSystem> {
	}
}
