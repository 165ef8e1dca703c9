/*
 * Extension methods on SerializationInfo that read one key into a ref target inside ISerializable
 * constructors. When the key is missing or has the wrong type, the exception is caught, a warning
 * naming the key is logged, and the target keeps the value it had. The texture and sprite readers
 * build Unity objects from a stored byte array.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization;


namespace soltaLix.Serialization.Generic
{
	public static class TryGetValue
	{
		static public void TryGetObject<T>(this SerializationInfo info,string key,ref T target)
		{
			// The value is read as object and then cast, so the stored value must already be of
			// type T. For example, a bool[] saved with AddValue reads back into a bool[] target.
			try{target=(T)info.GetValue(key,typeof(object));
			}catch{Debug.LogWarning("TryGetObject: "+key);}
		}
		static public void TryGetEnum<T>(this SerializationInfo info,string key,ref T target)
		{
			// Enums are expected to be stored as a byte.
			try{target=(T)Enum.ToObject(typeof(T),info.GetByte(key));
			}catch{Debug.LogWarning("TryGetEnum: "+key);}
		}

		static public void TryGetBool(this SerializationInfo info,string key,ref bool target)
		{
			try{target=info.GetBoolean(key);
			}catch{Debug.LogWarning("TryGetBool: "+key);}
		}
		static public void TryGetByte(this SerializationInfo info,string key,ref byte target)
		{
			try{target=info.GetByte(key);
			}catch{Debug.LogWarning("TryGetByte: "+key);}
		}
		static public void TryGetInt(this SerializationInfo info,string key,ref int target)
		{
			try{target=info.GetInt32(key);
			}catch{Debug.LogWarning("TryGetInt: "+key);}
		}
		static public void TryGetFloat(this SerializationInfo info,string key,ref float target)
		{
			try{target=info.GetSingle(key);
			}catch{Debug.LogWarning("TryGetFloat: "+key);}
		}
		static public void TryGetLong(this SerializationInfo info,string key,ref long target)
		{
			try{target=info.GetInt64(key);
			}catch{Debug.LogWarning("TryGetLong: "+key);}
		}
		static public void TryGetString(this SerializationInfo info,string key,ref string target)
		{
			try{target=info.GetString(key);
			}catch{Debug.LogWarning("TryGetString: "+key);}
		}
		static public void TryGetDateTime(this SerializationInfo info,string key,ref DateTime target)
		{
			try{target=info.GetDateTime(key);
			}catch{Debug.LogWarning("TryGetDateTime: "+key);}
		}

		////////////////////////////
		static public void TryGetTexture2D(this SerializationInfo info,string key,ref Texture2D target)//custom
		{
			try{
				byte[] data=null;info.TryGetObject(key,ref data);
				if(data==null)return;
				// The 2x2 size is a placeholder; LoadImage replaces it with the image's own size.
				target=new Texture2D(2,2,TextureFormat.RGBA32,true);
				target.LoadImage(data);
				target.Apply();
			}catch{Debug.LogWarning("TryGetTexture2D: "+key);}
		}
		static public void TryGetSprite(this SerializationInfo info,string key,ref Sprite target)//custom
		{
		     // TryGetTexture2D catches its own errors, so this outer catch covers Sprite.Create.
		     // The centred pivot places the sprite over the full texture.
		     try{Texture2D t2d=null;info.TryGetTexture2D(key,ref t2d);
				 if(t2d==null)return;
				 target=Sprite.Create(t2d,new Rect(0,0,t2d.width,t2d.height),new Vector2(0.5f,0.5f));
			}catch{Debug.LogWarning("TryGetSprite: "+key);}
		}
	}
}
