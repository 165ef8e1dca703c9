/*
 * Same cursor-keeping array as DB0, but for component records; GetByIndex, GetByOrder and
 * GetRandom match DB0. GetByID and GetByName work on a local index instead, so a null array sends
 * them to slot 0 rather than back to the cursor; id 255 or an empty name still picks the last
 * asset.
 */
namespace soltaLix.Asset
{
    using System;
    using UnityEngine;
    using soltaLix;
    using Random = UnityEngine.Random;

	public class DBM0 : ScriptableObject 
    {
        public string key;
        [NonSerialized]
        public int indexCurrent;
        public AssetBaseM[] asset;

        public AssetBaseM GetByIndex(int value)
        {
            // With 6 assets, 8 wraps to 2 and -2 to 4; the wrapped slot becomes the cursor
            // GetByOrder steps from.
            indexCurrent = (int)Mathf.Repeat(value, asset == null ? 0 : asset.Length);
            return asset.Get(indexCurrent);
        }
        public AssetBaseM GetByOrder(int value)
        {
            return GetByIndex(indexCurrent + value);
        }
        public AssetBaseM GetRandom()
        {
            return GetByIndex(Random.Range(0, asset.Length));
        }
        public AssetBaseM GetByID(byte value)
        {
            int index = 0;
            if (asset != null)
            {
                if (value == 255) { index = -1; }
                else if (asset.Length > 0)
                {
                    // Preset to -1 so that a throwing search, as on a null element, falls back to
                    // slot 0 like a miss.
                    index = -1;
                    try { index = asset.FindIndex(asset => asset.id == value); } catch (Exception exception) { Debug.Log(exception); }
                    if (index == -1) { index = 0; }
                }
            }
            return GetByIndex(index);
        }
        public AssetBaseM GetByName(string value)
        {
            int index = 0;
            if (asset != null)
            {
                if (value == String.Empty) { index = -1; }
                else if (asset.Length > 0)
                {
                    index = -1;
                    try { index = asset.FindIndex(asset => asset.assetName == value); } catch (Exception exception) { Debug.Log(exception); }
                    if (index == -1) { index = 0; }
                }
            }
            return GetByIndex(index);
        }
    }
}
