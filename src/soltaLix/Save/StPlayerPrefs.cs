using System;
using UnityEngine;

namespace soltaLix.Save
{
	/// <summary>
	/// Byte arrays in PlayerPrefs. PlayerPrefs only holds strings, ints and floats, so the bytes
	/// are stored as a Base64 string under the key.
	/// </summary>
	public static class StPlayerPrefs
	{
		/// <summary>
		/// Writes and saves at once, as the other PlayerPrefs writers of the project do: the Sv*
		/// classes call Set from their setters and never call PlayerPrefs.Save themselves.
		/// </summary>
		public static void Set(string key, byte[] value)
		{
			PlayerPrefs.SetString(key, Convert.ToBase64String(value));
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Nothing stored gives an empty array; text that is not Base64 gives null with a warning.
		/// </summary>
		public static byte[] Get(string key)
		{
			string text = PlayerPrefs.GetString(key, string.Empty);
			if(string.IsNullOrEmpty(text)) return new byte[0];
			try
			{
				return Convert.FromBase64String(text);
			}
			catch(FormatException)
			{
				Debug.LogWarning("StPlayerPrefs: not Base64: " + key);
				return null;
			}
		}
	}
}
