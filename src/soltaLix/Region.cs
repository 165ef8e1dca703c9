/*
 * Maps a SystemLanguage to a three-letter country code through one fixed table, giving a single
 * country per language. Any language the table lacks gets the code stored for
 * SystemLanguage.Unknown, "000".
 */
namespace soltaLix {
    using System.Collections.Generic;
    using UnityEngine;

    public static class Region {
        /// <summary>
        /// TryGetValue avoids the exception an indexer would throw on a missing key; the fallback
        /// relies on Unknown being in the table.
        /// </summary>
        public static string Iso3(this SystemLanguage language) {
            string value;
            if (iso3.TryGetValue(language, out value)) {
                return value;
            }
            return iso3[SystemLanguage.Unknown];
        }

        /// <summary>
        /// Static initialisation fills this before Iso3 first reads it, even though it is declared
        /// below. Codes repeat: Basque, Catalan and Spanish all give ESP, the three Chinese entries
        /// all give CHN, English gives USA and Dutch gives BEL.
        /// </summary>
        static readonly Dictionary<SystemLanguage, string> iso3 = new Dictionary<SystemLanguage, string>() {
            {SystemLanguage.Unknown, "000"},
            {SystemLanguage.Afrikaans, "ZAF"},
            {SystemLanguage.Arabic, "SAU"},
            {SystemLanguage.Basque, "ESP"},
            {SystemLanguage.Belarusian, "BLR"},
            {SystemLanguage.Bulgarian, "BGR"},
            {SystemLanguage.Catalan, "ESP"},
            {SystemLanguage.Chinese, "CHN"},
            {SystemLanguage.ChineseSimplified, "CHN"},
            {SystemLanguage.ChineseTraditional, "CHN"},
            {SystemLanguage.Czech, "CZE"},
            {SystemLanguage.Danish, "DNK"},
            {SystemLanguage.Dutch, "BEL"},
            {SystemLanguage.English, "USA"},
            {SystemLanguage.Estonian, "EST"},
            {SystemLanguage.Faroese, "FRO"},
            {SystemLanguage.Finnish, "FIN"},
            {SystemLanguage.French, "FRA"},
            {SystemLanguage.German, "DEU"},
            {SystemLanguage.Greek, "GRC"},
            {SystemLanguage.Hebrew, "ISR"},
            {SystemLanguage.Hungarian, "HUN"},
            {SystemLanguage.Icelandic, "ISL"},
            {SystemLanguage.Indonesian, "IDN"},
            {SystemLanguage.Italian, "ITA"},
            {SystemLanguage.Japanese, "JPN"},
            {SystemLanguage.Korean, "KOR"},
            {SystemLanguage.Latvian, "LVA"},
            {SystemLanguage.Lithuanian, "LTU"},
            {SystemLanguage.Norwegian, "NOR"},
            {SystemLanguage.Polish, "POL"},
            {SystemLanguage.Portuguese, "PRT"},
            {SystemLanguage.Romanian, "ROU"},
            {SystemLanguage.Russian, "RUS"},
            {SystemLanguage.SerboCroatian, "SRB"},
            {SystemLanguage.Slovak, "SVK"},
            {SystemLanguage.Slovenian, "SVN"},
            {SystemLanguage.Spanish, "ESP"},
            {SystemLanguage.Swedish, "SWE"},
            {SystemLanguage.Thai, "THA"},
            {SystemLanguage.Turkish, "TUR"},
            {SystemLanguage.Ukrainian, "UKR"},
            {SystemLanguage.Vietnamese, "VNM"}
        };
    }
}
