/*
 * Fills a sibling UI Text with a localized format string filled from args and wrapped in fixed
 * front and end text. It refreshes on Start and on every onLocalize event.
 */
using UnityEngine;
using UnityEngine.UI;

namespace soltaLix.Tool
{
	public class FormatText : MonoBehaviour
	{
		private Text text;

		// core

		public string key;

		public string front;
		public string end;
	
		public string[] args;

		void Awake()
		{
			text = GetComponent<Text>();

			MnLocalize.onLocalize += Refresh;
		}

		void Start()
		{
			Refresh();
		}

		void OnDestroy()
		{
			MnLocalize.onLocalize -= Refresh;
		}

		private void Refresh()
		{
			// Example: if Get(key) returns "Lv {0}", args is ["3"], front is "[" and end is "]",
			// the result is "[Lv 3]".
			text.text = front + string.Format(MnLocalize.Get(key), args) + end;
		}
	}
}
