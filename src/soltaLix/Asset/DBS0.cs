/*
 * Cursor-keeping array of ScriptableObject records with the same lookups as DB0, written as nested
 * branches. A null array leaves the cursor as it was, so GetByID and GetByName re-read the current
 * slot and Get returns a new AssetBaseS; an empty array resets the cursor to 0.
 */
namespace soltaLix.Asset
{
    using System;
    using UnityEngine;
    using soltaLix;
    using Random = UnityEngine.Random;

	public class DBS0 : ScriptableObject 
    {
        public string key;
        [NonSerialized]
        public int indexCurrent;
        public AssetBaseS[] asset;
        public AssetBaseS GetByIndex(int value)
        {
            // Wraps: with 3 assets, 5 gives 2 and -1 also gives 2; the result becomes the cursor
            // GetByOrder moves from.
            indexCurrent = (int)Mathf.Repeat(value, asset == null ? 0 : asset.Length);
            return asset.Get(indexCurrent);
        }
        public AssetBaseS GetByOrder(int value)
        {
            return GetByIndex(indexCurrent + value);
        }
        public AssetBaseS GetRandom()
        {
            return GetByIndex(Random.Range(0, asset.Length));
        }
        public AssetBaseS GetByID(byte value)
        {
            if (asset != null)
            {
                // Id 255 sets -1, which is wrapped to the last asset.
                if (value == 255) { indexCurrent = -1; }
                else if (asset.Length > 0)
                {
                    // Preset so that a throwing search, as on a null element, lands on slot 0 like
                    // a miss.
                    indexCurrent = -1;
                    try { indexCurrent = asset.FindIndex(asset => asset.id == value); } catch (Exception exception) { Debug.Log(exception); }
                    if (indexCurrent == -1) { indexCurrent = 0; }
                }
                else { indexCurrent = 0; }
            }
            return GetByIndex(indexCurrent);
        }
        public AssetBaseS GetByName(string value)
        {
            if (asset != null)
            {
                if (value == String.Empty) { indexCurrent = -1; }
                else if (asset.Length > 0)
                {
                    indexCurrent = -1;
                    try { indexCurrent = asset.FindIndex(asset => asset.assetName == value); } catch (Exception exception) { Debug.Log(exception); }
                    if (indexCurrent == -1) { indexCurrent = 0; }
                }
                else { indexCurrent = 0; }
            }
            return GetByIndex(indexCurrent);
        }
    }
}
