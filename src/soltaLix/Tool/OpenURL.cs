/*
 * Logs a URL, then opens it through Application.OpenURL, taking it from the inspector field or
 * from an argument.
 */
using UnityEngine;

namespace soltaLix.Tool
{
	public class OpenURL : MonoBehaviour
	{
		public string url;

		public void Open()
		{
			Open(url);
		}

		public void Open(string value)
		{
			Debug.Log("OpenURL: " + value);
			Application.OpenURL(value);
		}
	}
}
