/*
 * Reads a bool stored as an int in PlayerPrefs, keeps it in value, then raises eventBool and then
 * either eventTrue or eventFalse.
 */
using UnityEngine;
using soltaLix.xEventClass;

namespace soltaLix.Tool
{
	public class PlayerPrefsGetBool : MonoBehaviour
	{
		public string key;
		public bool value;

		public EventBool eventBool;

		public EventUnity eventTrue;
		public EventUnity eventFalse;

		public void Get()
		{
			// The current value is the fallback when the key is missing. Any nonzero stored int
			// reads as true.
			int intGet = PlayerPrefs.GetInt(key, value ? 1 : 0);
			value = intGet == 0 ? false : true;

			eventBool.Invoke(value);

			if(value)
			{
				eventTrue.Invoke();
			}
			else
			{
				eventFalse.Invoke();
			}
		}
	}
}
