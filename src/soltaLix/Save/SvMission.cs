/*
 * Holds mission progress (max, unlocked flags and scores) and round-trips it through player prefs
 * under the fixed key SvMission, using the binary serializer. Load copies the fields into the
 * existing instance.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization;
using soltaLix.Serialization.Generic;



namespace soltaLix.Save
{
	[Serializable]
	public class SvMission : ISerializable
	{
		public int max;
		public bool[] unlocked;
		public int[] score;

		public SvMission(SerializationInfo info,StreamingContext context)
		{
			info.TryGetInt("max",ref max);
			info.TryGetObject("unlocked",ref unlocked);
			info.TryGetObject("score",ref score);
		}

		public void Init()
		{
		}
		public void Save()
		{
			Debug.Log("Save: SvMission");
			byte[] saveData=StSerializer.Serialize(this);//convert
			StPlayerPrefs.Set("SvMission",saveData);//save
		}
		public void Load()
		{
			Debug.Log("Load: SvMission");
			byte[] value=StPlayerPrefs.Get("SvMission");
			if(value==null){return;}if(value.Length==0){return;}
			SvMission tmp=(SvMission)StSerializer.Deserialize(value);
			////////////////////copy////////////////////////
			max=tmp.max;
			unlocked=tmp.unlocked;
			score=tmp.score;
		}
		public void GetObjectData(SerializationInfo info,StreamingContext context)
		{
			info.AddValue("max",max);
			info.AddValue("unlocked",unlocked);
			info.AddValue("score",score);
		}
		public int Max{
			get{return max;}
			set{
				// An unchanged value returns early, so onMax fires and a save happens only on a
				// real change. Listeners run before the save.
				if(max==value)return;
				max=value;
				onMax(value);
				Save();
			}
		}
		/// <summary>
		/// Starts as an empty lambda so the setter can invoke it without a null check.
		/// </summary>
		static public Action<int>onMax=(a)=>{};
	}
}
