/*
 * Empty singleton component; only the Singleton base's instance handling applies.
 */
using UnityEngine;

namespace soltaLix.Multi {
    public class MnRoom : Singleton<MnRoom> {
	}
}
