/*
 * Keeps a profile name and sprite and persists them under the "SvProfile" key, storing the sprite
 * as the PNG bytes of its texture.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization;

using soltaLix.Serialization.Generic;

namespace soltaLix.Save
{
	[Serializable]
	public class SvProfile : ISerializable
	{

		public string name;
		public Sprite sprite;

		public SvProfile(SerializationInfo info, StreamingContext context)
		{
			TryGetValue.TryGetString(info, "name", ref name);
			TryGetValue.TryGetSprite(info, "sprite", ref sprite);
		}

		public void Init()
		{
			// Range with int bounds excludes the maximum, so names run from GS0 to GS999999.
			name = "GS" + UnityEngine.Random.Range(0, 1000000);
		}

		public void Save()
		{
			Debug.Log("Save: SvProfile");
			var data = StSerializer.Serialize(this);
			StPlayerPrefs.Set("SvProfile", data);
		}

		public void Load()
		{
			Debug.Log("Load: SvProfile");
			var data = StPlayerPrefs.Get("SvProfile");
			if(data == null) return;
			if(data.Length == 0) return;
			var value = (SvProfile)StSerializer.Deserialize(data);
			name = value.name;
			sprite = value.sprite;
		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("name", name);
			// A null sprite writes no "sprite" entry at all.
			if(sprite != null) info.AddValue("sprite", sprite.texture.EncodeToPNG());
		}

		public static Action<string> onName = _ => { };
		public static Action<Sprite> onSprite = _ => { };
		public string Name { get { return name; } set { if(string.IsNullOrEmpty(value)) return; if(name == value) return; name = value; onName(value); Save(); } }
		/// <summary>
		/// Unlike Name, this setter has no equality check, so any non-null sprite fires onSprite
		/// and saves again.
		/// </summary>
		public Sprite Sprite { get { return sprite; } set { if(value == null) return; sprite = value; onSprite(value); Save(); } }
		/// <summary>
		/// Wraps the whole texture in a sprite pivoted at its centre. A 128×64 texture gets Rect
		/// 0,0,128,64, and the sprite goes through Sprite, so it is saved too.
		/// </summary>
		public Texture2D Texture { get { return sprite != null ? sprite.texture : null; } set { if(value == null) return; Sprite = Sprite.Create(value, new Rect(0, 0, value.width, value.height), new Vector2(0.5f, 0.5f)); } }

	}

}
