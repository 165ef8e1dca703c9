/*
 * Holds a serialized StringByte field and starts the build pass once on every BuilderBase in its
 * hierarchy, inactive ones included. The ISerializable constructor and GetObjectData have empty
 * bodies, so they read and write nothing.
 */
using UnityEngine;
using soltaLix.xDictionary;
using System.Runtime.Serialization;

namespace soltaLix.Builder
{
	// data
	[System.Serializable]
	public class BuilderData : MonoBehaviour, ISerializable
	{
		public StringByte stringByte;

		private bool isBuilded;

		public BuilderData()
		{

		}

		public BuilderData(SerializationInfo info, StreamingContext context)
		{

		}

		void Start()
		{

		}

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{

		}

		// build

		public void TryBuildBase()
		{
			if(isBuilded)
				return;

			// Set before the scan so that a second call does nothing.
			isBuilded = true;

			var builders = GetComponentsInChildren<BuilderBase>(true);

			for(int i=0; i<builders.Length; i++)
			{
				builders[i].TryBuildBase();
			}
		}
	}
}
