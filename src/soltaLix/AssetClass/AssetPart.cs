/*
 * Part asset adding performance info, held as a StringFloat.
 */
namespace soltaLix.AssetClass
{
    using UnityEngine;
    using soltaLix.Asset;
    using soltaLix.xDictionary;

    public class AssetPart : AssetMainM
    {
        public StringFloat infoPerformance;
    }
}
