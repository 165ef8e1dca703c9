/*
 * The Work method has an empty body, so calling it has no effect.
 */
using UnityEngine;
using UnityEngine.UI;

namespace soltaLix.Tool
{
	public class LoadImage : MonoBehaviour
	{
		public void Work()
		{

		}
	}
}
