namespace soltaLix.AssetClass
{
    using UnityEngine;
    using soltaLix.Asset;

    /// <summary>
    /// A wheel needs nothing beyond the id, price, tier and sprite of AssetMainM: the garage
    /// buttons show the sprite and sell it for the price.
    /// </summary>
	public class AssetWheel : AssetMainM
	{
    }
}
