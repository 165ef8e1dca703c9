/*
 * Empty singleton component that adds nothing to Singleton's one-instance handling.
 */
using UnityEngine;

namespace soltaLix.Multi {
    public class MnClient : Singleton<MnClient> {
	}
}
