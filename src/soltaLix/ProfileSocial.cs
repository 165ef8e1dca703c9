/*
 * Serializable holder for a name and a texture. Each setter ignores empty input; otherwise it
 * stores the value, fires the matching action, and then fires onRefresh.
 */
using UnityEngine;

namespace soltaLix
{
	[System.Serializable]
	public class ProfileSocial
	{
		public string name;
		public Texture2D texture;

		[Space]

		public System.Action<string> onName = delegate {};
		public System.Action<Texture2D> onTexture = delegate {};

		public System.Action onRefresh = delegate {};

		public string Name
		{
			get {
				return name;
			}
			set {
				// A null or empty name is dropped: the old name stays and no callback fires.
				if(string.IsNullOrEmpty(value))
					return;
				
				name = value;
				onName(value);
				OnRefresh();
			}
		}

		public Texture2D Texture
		{
			get {
				return texture;
			}
			set {
				// A null texture is ignored in the same way.
				if(value == null)
					return;
				
				texture = value;
				onTexture(value);
				OnRefresh();
			}
		}

		public void OnRefresh()
		{
			onRefresh();
		}
	}
}
