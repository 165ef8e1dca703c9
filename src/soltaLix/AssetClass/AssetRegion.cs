/*
 * Region asset adding nativeName, isoCode2, isoCode3 and currency as plain strings to the priced,
 * tiered base.
 */
namespace soltaLix.AssetClass
{
    using UnityEngine;
    using soltaLix.Asset;
    using soltaLix.xLanguage;
    using soltaLix.xLanguage.x5pify;
    using soltaLix.xLanguage.x5pify.Mini;

    public class AssetRegion : AssetMainM
    {
        public string nativeName;
        public string isoCode2;
        public string isoCode3;

        public string currency;
    }
}
