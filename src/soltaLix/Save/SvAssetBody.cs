/*
 * Keeps saved records for vehicle bodies. SvAsset makes one SvAssetBody per id, up to the highest
 * asset id in the first asset database. Each SvAssetBody stores itself in player prefs as
 * binary-serialized bytes under its own key. Load must run before BodyCurrent is read, because
 * body is only allocated in LoadBody.
 */
using UnityEngine;
using soltaLix.Asset;
using System;
using soltaLix.xDictionary;
using System.Runtime.Serialization;
using soltaLix.Serialization.Generic;

namespace soltaLix.Save
{
	[Serializable]
	public class SvAsset
	{
		public SvAssetBody[]body;

		public void Init(){}
		public void Save(){}
		public void Load(){LoadBody();}

		private void LoadBody()
		{
			Debug.Log("LoadBody");
			//Get size
			byte size=0;//default 0
			// Finds the largest id. For example, ids 0, 2 and 5 give size 5, so the array gets 6
			// slots, and ids 1, 3 and 4 also get entries loaded from their own keys.
			for(int i=0;i<Singleton<MnAsset>.ins.database.db[0].asset.Length;i++)
			{if(size<=Singleton<MnAsset>.ins.database.db[0].asset[i].id)size=Singleton<MnAsset>.ins.database.db[0].asset[i].id;}
			body=new SvAssetBody[size+1];
			for(int i=0;i<body.Length;i++)
			{
				var entry=new SvAssetBody();
				entry.id=(byte)i;entry.Load();
				ExtArray.Set(ref body,(byte)i,entry,false);
			}
		}
		public SvAssetBody BodyCurrent{
			get{return body.Get(Singleton<MnSave>.ins.player.LastBody);}
			set{
				// A null value leaves the array, the prefs and LastBody untouched.
				if(value==null)return;
				ExtArray.Set(ref body,value.id,value,true);
				value.Save();
				Singleton<MnSave>.ins.player.LastBody=value.id;
			}
		}
	}
	[Serializable]
	public class SvAssetBody : AssetBase,ISerializable,ICloneable
	{
		public bool owned;
		public byte curWheel;
		/// <summary>
		/// This is also the value kept when a saved record lacks the curColor key, because field
		/// initializers run before the serialization constructor body.
		/// </summary>
		public byte curColor=3;
		public float curNos;
		public bool[] wheel;
		public bool[] color;
		public float[] upgrade;
		public StringByte stringByte=new StringByte();

		public SvAssetBody(){assetName="SvAssetBody";}
		public SvAssetBody(SerializationInfo info,StreamingContext context)
		{
			info.TryGetByte("id",ref id);
			info.TryGetBool("owned",ref owned);
			info.TryGetByte("curWheel",ref curWheel);
			info.TryGetByte("curColor",ref curColor);
			info.TryGetFloat("curNos",ref curNos);
			info.TryGetObject("wheel",ref wheel);
			info.TryGetObject("color",ref color);
			info.TryGetObject("upgrade",ref upgrade);
		}
		public void Save()
		{
			Debug.Log("Save: "+assetName+"_"+id);
			byte[] saveData=StSerializer.Serialize(this);//convert
			StPlayerPrefs.Set(assetName+"_"+id,saveData);//save
		}
		public void Load()
		{
			byte[] value=StPlayerPrefs.Get(assetName+"_"+id);
			if(value==null){return;}if(value.Length==0){return;}
			SvAssetBody tmp=(SvAssetBody)StSerializer.Deserialize(value);
			////////////////////copy////////////////////////
			id=tmp.id;
			owned=tmp.owned;
			curWheel=tmp.curWheel;
			curColor=tmp.curColor;
			curNos=tmp.curNos;
			wheel=tmp.wheel;
			color=tmp.color;
			upgrade=tmp.upgrade;
		}
		public void GetObjectData(SerializationInfo info,StreamingContext context)
		{
			info.AddValue("id",id);
			info.AddValue("owned",owned);
			info.AddValue("curWheel",curWheel);
			info.AddValue("curColor",curColor);
			info.AddValue("curNos",curNos);
			info.AddValue("wheel",wheel);
			info.AddValue("color",color);
			info.AddValue("upgrade",upgrade);
		}
    	public SvAssetBody Cloned(){return (SvAssetBody)Clone();}
    	/// <summary>
    	/// MemberwiseClone is shallow, so the clone shares the wheel, color and upgrade arrays and
    	/// stringByte with the original.
    	/// </summary>
    	public object Clone(){return this.MemberwiseClone();}
		public StringByte GetBuilderData()
		{
			stringByte=new StringByte();
			stringByte.dictionary.Add("Body",new soltaLix.xKeyValue.StringByte("Body",id));
			stringByte.dictionary.Add("Wheel",new soltaLix.xKeyValue.StringByte("Wheel",curWheel));
			stringByte.dictionary.Add("Color",new soltaLix.xKeyValue.StringByte("Color",curColor));
			return stringByte;
		}
	}
}
