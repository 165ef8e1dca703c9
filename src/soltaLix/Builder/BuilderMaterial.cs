/*
 * Inspector data that pairs a string key with a byte material number and has no behavior.
 */
using UnityEngine;

namespace soltaLix.Builder
{
	public class BuilderMaterial : MonoBehaviour
	{
		public string key;
		public byte materialNo;
	}
}
