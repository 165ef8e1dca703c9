/*
 * Three base asset records with a byte id and a name, as a plain class, a component and a
 * ScriptableObject, which the DB, DBM and DBS lookups search.
 */
namespace soltaLix.Asset
{
	using System;
    using UnityEngine;
    using soltaLix;
    using soltaLix.AssetClass;
    using soltaLix.xDictionary;
    using Random = UnityEngine.Random;

    public class AssetBase
    {
        public byte id;
        public string assetName;
    }
    public class AssetBaseM : MonoBehaviour
    {
        public byte id;
        public string assetName;
    }
    public class AssetBaseS : ScriptableObject
    {
        public byte id;
        public string assetName;
    }
}
