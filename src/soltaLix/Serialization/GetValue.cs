/*
 * Silent twins of the TryGet readers. They make the same SerializationInfo reads, with the target
 * given before the key, and swallow failures without logging, leaving the target unchanged.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization;


namespace soltaLix.Serialization
{
	public static class GetValue
	{
		static public void MyGetObject<T>(this SerializationInfo info,ref T target,string key)
		{
			// The stored value must already be of type T; otherwise the cast fails and the target
			// stays as it was.
			try{target=(T)info.GetValue(key,typeof(object));}
			catch{}
		}

		static public void MyGetBool(this SerializationInfo info,ref bool target,string key)
		{
			try{target=info.GetBoolean(key);}
			catch{}
		}
		static public void MyGetByte(this SerializationInfo info,ref byte target,string key)
		{
			try{target=info.GetByte(key);}
			catch{}
		}
		static public void MyGetEnum<T>(this SerializationInfo info,ref T target,string key)
		{
			// Reads a byte and converts it to enum T, so enum values must have been saved as
			// bytes.
			try{target=(T)Enum.ToObject(typeof(T),info.GetByte(key));}
			catch{}
		}
		static public void MyGetInt(this SerializationInfo info,ref int target,string key)
		{
			try{target=info.GetInt32(key);}
			catch{}
		}
		static public void MyGetFloat(this SerializationInfo info,ref float target,string key)
		{
			try{target=info.GetSingle(key);}
			catch{}
		}
		static public void MyGetLong(this SerializationInfo info,ref long target,string key)
		{
			try{target=info.GetInt64(key);}
			catch{}
		}
		static public void MyGetString(this SerializationInfo info,ref string target,string key)
		{
			try{target=info.GetString(key);}
			catch{}
		}
		static public void MyGetDateTime(this SerializationInfo info,ref DateTime target,string key)
		{
			try{target=info.GetDateTime(key);}
			catch{}
		}
		static public void MyGetTexture2D(this SerializationInfo info,ref Texture2D target,string key)
		{
			try{
				// Expects raw encoded image bytes. Null or missing data leaves target untouched
				// instead of creating an empty texture.
				byte[] data=null;info.MyGetObject(ref data,key);
				if(data==null)return;
				target=new Texture2D(2,2,TextureFormat.RGBA32,true);
				target.LoadImage(data);
				target.Apply();
			}catch{}
		}
		static public void MyGetSprite(this SerializationInfo info,ref Sprite target,string key)
		{
		    try{
				Texture2D t2d=null;info.MyGetTexture2D(ref t2d,key);
				if(t2d==null)return;
				// Uses the whole texture with a centred pivot.
				target=Sprite.Create(t2d,new Rect(0,0,t2d.width,t2d.height),new Vector2(0.5f,0.5f));
			}catch{}
		}
	}
}
