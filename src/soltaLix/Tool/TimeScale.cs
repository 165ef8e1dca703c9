/*
 * Sets Unity's global Time.timeScale directly to the given value.
 */
using UnityEngine;

namespace soltaLix.Tool
{
	public class TimeScale : MonoBehaviour
	{
		public void Set(float value)
		{
			Time.timeScale = value;
		}
	}
}
