/*
 * Holds a database key and a button prefab for a body grid; it has no behaviour of its own.
 */
using UnityEngine;
using soltaLix.Asset;

namespace soltaLix.xProject {
//--------------------------------------------------------------------------------
	public class GridButtonBody : MonoBehaviour {
		public string key;
		public GameObject prefab;
//--------------------------------------------------------------------------------
	}
//--------------------------------------------------------------------------------
}
