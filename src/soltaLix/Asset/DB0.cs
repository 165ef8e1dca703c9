/*
 * Keyed ScriptableObject array of AssetBase records with a cursor, indexCurrent, that every lookup
 * moves to the slot it returns, since all of them end in GetByIndex. GetByOrder steps from there,
 * so with 5 assets at slot 4, +2 lands on 1.
 */
namespace soltaLix.Asset
{
    using System;
    using UnityEngine;
    using soltaLix;
    using Random = UnityEngine.Random;

	public class DB0 : ScriptableObject 
    {
        public string key;
        [NonSerialized]
        public int indexCurrent;
        public AssetBase[] asset;

        public AssetBase GetByIndex(int value)
        {
            // Wraps value into range: with 5 assets, -1 gives 4 and 7 gives 2; a null array makes
            // Get return a new AssetBase.
            indexCurrent = (int)Mathf.Repeat(value, asset == null ? 0 : asset.Length);
            return asset.Get(indexCurrent);
        }
        public AssetBase GetByOrder(int value)
        {
            return GetByIndex(indexCurrent + value);
        }
        public AssetBase GetRandom()
        {
            return GetByIndex(Random.Range(0, asset.Length));
        }
        public AssetBase GetByID(byte value)
        {
            if (asset == null) { return GetByIndex(indexCurrent); }
            // Id 255 here, like an empty name in GetByName, sets -1, which GetByIndex wraps to the
            // last asset.
            if (value == 255) { indexCurrent = -1; return GetByIndex(indexCurrent); }
            if (asset.Length == 0) { indexCurrent = 0;  return GetByIndex(indexCurrent); }
            // Preset so that a search that throws, as on a null element, ends on the first asset
            // like a miss.
            indexCurrent = -1;
            try { indexCurrent = asset.FindIndex(asset => asset.id == value); } catch (Exception exception) { Debug.Log(exception); }
            if (indexCurrent == -1) { indexCurrent = 0; }
            return GetByIndex(indexCurrent);
        }
        public AssetBase GetByName(string value)
        {
            if (asset == null) { return GetByIndex(indexCurrent); }
            if (value == String.Empty) { indexCurrent = -1;  return GetByIndex(indexCurrent); }
            if (asset.Length == 0) { indexCurrent = 0; return GetByIndex(indexCurrent); }
            indexCurrent = -1;
            try { indexCurrent = asset.FindIndex(asset => asset.assetName == value); } catch (Exception exception) { Debug.Log(exception); }
            if (indexCurrent == -1) { indexCurrent = 0; }
            return GetByIndex(indexCurrent);
        }
    }
}
