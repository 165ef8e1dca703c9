/*
 * Priced, tiered asset component carrying a color, white unless set.
 */
namespace soltaLix.AssetClass
{
    using UnityEngine;
    using soltaLix.Asset;

	public class AssetColor : AssetMainM
	{
        public Color color = Color.white;
    }
}
