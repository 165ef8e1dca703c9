// Stand-in for I2 Localization (I2.Loc): LocalizationManager (current language, language list,
// change event) and ScriptLocalization.Get, reading the terms from the text asset "I2Languages"
// (src/Resources/I2Languages.txt, copied next to the program as Unity's Resources folder).
//
// File format: tab-separated text, UTF-8. The first line is the header
//     Term<TAB>English<TAB>Spanish...
// naming the languages in order; every further line is one term
//     WaitHere<TAB>Wait here<TAB>Espera aquí
// Blank lines are skipped. Inside a cell, \n stands for a line break, \t for a tab and \\ for a
// backslash. An empty cell falls back to the first language that has the term; a term not in the
// file gives null, as I2 does.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        public delegate void OnLocalizeCallback();

        /// <summary>Raised when CurrentLanguage changes to another supported language.</summary>
        public static event OnLocalizeCallback OnLocalizeEvent;

        /// <summary>I2 remembers the chosen language under this PlayerPrefs key.</summary>
        private const string PrefsKey = "I2 Language";
        private const string SourceName = "I2Languages";

        private static bool loaded;
        private static List<string> languages = new List<string>();
        private static Dictionary<string, string[]> terms = new Dictionary<string, string[]>();
        private static string currentLanguage = "";

        /// <summary>
        /// The language the terms are read in. Starts as the language remembered in PlayerPrefs,
        /// else the first language of the file. Setting a language the file does not have is
        /// ignored; setting another supported one stores it and raises OnLocalizeEvent.
        /// </summary>
        public static string CurrentLanguage
        {
            get
            {
                Load();
                return currentLanguage;
            }
            set
            {
                Load();
                string supported = GetSupportedLanguage(value);
                if (string.IsNullOrEmpty(supported) || supported == currentLanguage) return;
                currentLanguage = supported;
                PlayerPrefs.SetString(PrefsKey, currentLanguage);
                if (OnLocalizeEvent != null) OnLocalizeEvent();
            }
        }

        /// <summary>The language names in file order (every language is enabled here).</summary>
        public static List<string> GetAllLanguages(bool SkipDisabled = true)
        {
            Load();
            return new List<string>(languages);
        }

        /// <summary>The term in the current language, or null when the term is unknown.</summary>
        internal static string GetTranslation(string term)
        {
            Load();
            string[] cells;
            if (term == null || !terms.TryGetValue(term, out cells)) return null;
            int index = languages.IndexOf(currentLanguage);
            if (index >= 0 && !string.IsNullOrEmpty(cells[index])) return cells[index];
            for (int i = 0; i < cells.Length; i++)
            {
                if (!string.IsNullOrEmpty(cells[i])) return cells[i];
            }
            return null;
        }

        /// <summary>Called by Host.Reset: forget the loaded source so the next use reads it again.</summary>
        internal static void ResetState()
        {
            loaded = false;
            languages = new List<string>();
            terms = new Dictionary<string, string[]>();
            currentLanguage = "";
            OnLocalizeEvent = null;
        }

        private static string GetSupportedLanguage(string language)
        {
            if (string.IsNullOrEmpty(language)) return null;
            for (int i = 0; i < languages.Count; i++)
            {
                if (languages[i] == language) return languages[i];
            }
            for (int i = 0; i < languages.Count; i++)
            {
                if (string.Equals(languages[i], language, StringComparison.OrdinalIgnoreCase)) return languages[i];
            }
            return null;
        }

        private static void Load()
        {
            if (loaded) return;
            loaded = true;
            TextAsset asset = Resources.Load<TextAsset>(SourceName);
            if (asset == null)
            {
                Debug.LogWarning("I2 Localization: no " + SourceName + " in Resources");
                return;
            }
            Parse(asset.text);
            string remembered = PlayerPrefs.GetString(PrefsKey, "");
            currentLanguage = GetSupportedLanguage(remembered);
            if (currentLanguage == null) currentLanguage = languages.Count > 0 ? languages[0] : "";
        }

        private static void Parse(string text)
        {
            string[] lines = text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');
            bool header = true;
            foreach (string line in lines)
            {
                if (line.Trim().Length == 0) continue;
                string[] cells = line.Split('\t');
                if (header)
                {
                    header = false;
                    for (int i = 1; i < cells.Length; i++) languages.Add(cells[i].Trim());
                    continue;
                }
                string term = cells[0].Trim();
                string[] values = new string[languages.Count];
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = i + 1 < cells.Length ? Unescape(cells[i + 1]) : "";
                }
                terms[term] = values;
            }
        }

        private static string Unescape(string cell)
        {
            if (cell.IndexOf('\\') < 0) return cell;
            StringBuilder sb = new StringBuilder(cell.Length);
            for (int i = 0; i < cell.Length; i++)
            {
                char c = cell[i];
                if (c == '\\' && i + 1 < cell.Length)
                {
                    char n = cell[i + 1];
                    if (n == 'n') { sb.Append('\n'); i++; continue; }
                    if (n == 't') { sb.Append('\t'); i++; continue; }
                    if (n == '\\') { sb.Append('\\'); i++; continue; }
                }
                sb.Append(c);
            }
            return sb.ToString();
        }
    }

    public static class ScriptLocalization
    {
        /// <summary>The term's text in the current language; null for a term the source lacks.</summary>
        public static string Get(string Term)
        {
            return LocalizationManager.GetTranslation(Term);
        }
    }
}
