using UnityEngine;

namespace soltaLix {
	/// <summary>
	/// Mn application.
	/// </summary>
	public class MnApplication : Singleton<MnApplication> {
	}
}
