/*
 * AssetMainM adds a price, tier and sprite to the component record; AssetMain and AssetMainS only
 * repeat the id-and-name pair.
 */
namespace soltaLix.Asset
{
    using UnityEngine;

    public class AssetMain
    {
        public byte id;
        public string assetName;
    }
    public class AssetMainM : AssetBaseM
    {
        public int price;
        public byte tier;
        public Sprite sprite;
    }
    public class AssetMainS : ScriptableObject
    {
        public byte id;
        public string assetName;
    }
}
