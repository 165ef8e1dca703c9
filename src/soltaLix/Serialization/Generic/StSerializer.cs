/*
 * Wraps BinaryFormatter to turn objects into bytes and back, logging a warning instead of throwing
 * on failure.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;


namespace soltaLix.Serialization.Generic
{
	public static class StSerializer
	{
		static public byte[] Serialize(object source)
		{
			MemoryStream ms=new MemoryStream();
			BinaryFormatter bf=new BinaryFormatter();
			try{bf.Serialize(ms,source);
			}catch{
				Debug.LogWarning("Fail Serialize");
			}
			ms.Close();
			// ToArray still works after Close. If Serialize threw, whatever bytes were written
			// before the failure are returned.
			return ms.ToArray();
		}
		static public object Deserialize(byte[] data)
		{
			MemoryStream ms=new MemoryStream(data);
			BinaryFormatter bf=new BinaryFormatter();
			object tmpVarObj=null;
			try{tmpVarObj=bf.Deserialize(ms);
			}catch{
				Debug.LogWarning("Fail Deserialize");
			}
			ms.Close();
			// Returns null on failure.
			return tmpVarObj;
		}

		/////////////////////////////
		static public void TryDeserialize<T>(ref T target,byte[] data)
		{
			MemoryStream ms=new MemoryStream(data);
			BinaryFormatter bf=new BinaryFormatter();
			// On failure, target keeps its previous value.
			try{target=(T)bf.Deserialize(ms);
			}catch{
				Debug.LogWarning("Fail Deserialize");
			}
			ms.Close();
		}
	}
}
