/*
 * Picks a random passenger name and sprite on first read and keeps them for later reads. The name
 * is localized before it is cached.
 */
namespace soltaLix.xProject
{
	using UnityEngine;

	public class InfoPassenger : MonoBehaviour
	{
		public string[] arrayName;

		public Sprite[] arraySprite;

		private string currentName;

		private Sprite currentSprite;

		public string CurrentName {
			
			get {
				
				// If localization returns empty, the value stays unset and the next read picks
				// again.
				if (string.IsNullOrEmpty(this.currentName))
				{
					this.currentName = this.arrayName[Random.Range(0, this.arrayName.Length)];
					this.currentName = MnLocalize.Get(this.currentName);
				}
				return this.currentName;
			}
		}

		public Sprite CurrentSprite {
			
			get {
				
				if (!this.currentSprite)
				{
					this.currentSprite = this.arraySprite[Random.Range(0, this.arraySprite.Length)];
				}
				return this.currentSprite;
			}
		}
	}
}
