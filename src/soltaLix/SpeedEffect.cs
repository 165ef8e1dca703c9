using UnityEngine;

namespace soltaLix {
	
	/// <summary>
	/// Declares no members, so it carries no behaviour of its own.
	/// </summary>
	public class SpeedEffect : MonoBehaviour {
		
	}
}
