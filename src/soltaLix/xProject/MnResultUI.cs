/*
 * Result UI singleton; it adds no members to its Singleton base.
 */
using UnityEngine;
using UnityEngine.UI;
using soltaLix.Asset;
using soltaLix.Save;
namespace soltaLix.xProject {

	public class MnResultUI : Singleton<MnResultUI> {
	}
}
