/*
 * Shows the localized string for key in a sibling Text. It refreshes on Start, on each onLocalize
 * event, and on every enable when onEnable is set.
 */
using UnityEngine;
using UnityEngine.UI;

namespace soltaLix.Tool
{
	public class LocalizeText : MonoBehaviour
	{
		private Text text;

		public string key;
		public bool onEnable;

		void Awake()
		{
			text = GetComponent<Text>();

			MnLocalize.onLocalize += Refresh;
		}

		void Start()
		{
			Refresh();
		}

		void OnEnable()
		{
			if(onEnable)
			{
				Refresh();
			}
		}

		void OnDestroy()
		{
			MnLocalize.onLocalize -= Refresh;
		}

		private void Refresh()
		{
			text.text = MnLocalize.Get(key);
		}

		/// <summary>
		/// Only stores the key; the text changes at the next refresh.
		/// </summary>
		public void SetKey(string value)
		{
			key = value;
		}
	}
}
