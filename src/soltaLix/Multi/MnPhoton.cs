/*
 * Empty singleton component with no members beyond the inherited Singleton behaviour.
 */
using UnityEngine;

namespace soltaLix.Multi {
    public class MnPhoton : Singleton<MnPhoton> {
	}
}
