/*
 * Downloads an image with WWW inside a coroutine, builds a Sprite covering the whole texture with
 * a centred pivot, and passes it to eventSprite. Load uses the inspector url or a given one, and
 * every call starts its own coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using soltaLix.xEventClass;

namespace soltaLix.Tool
{
	public class WwwLoadSprite : MonoBehaviour
	{
		public string url;
		public EventSprite eventSprite;

		public void Load()
		{
			Load(url);
		}

		public void Load(string value)
		{
			StartCoroutine(TryLoad(value));
		}

		private IEnumerator TryLoad(string value)
		{
			// A null or empty URL ends the coroutine before any request is made.
			if(string.IsNullOrEmpty(value))
				yield break;
			
			WWW www = new WWW(value);
			yield return www;

			// On error no event fires, but the request is still disposed below.
			if(www.error == null)
			{
				//load sprite from the Texture we just downloaded
				var rect = new Rect(0, 0, www.texture.width, www.texture.height);
				// The pivot is in normalized coordinates, so (0.5, 0.5) is the centre of the
				// sprite.
				var pos = new Vector2(0.5f, 0.5f);
				Sprite picture = Sprite.Create(www.texture, rect, pos);

				eventSprite.Invoke(picture);
			}

			//dispose of the WWW instance once we're done
			www.Dispose();
			www = null;
			yield return null;
		}
	}
}
