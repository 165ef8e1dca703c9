/*
 * Looks up strings, textures and sprites by key in three serialized dictionary wrappers. Awake
 * calls Init on each wrapper, and the getters read each wrapper's dictionary. A missing key
 * returns string.Empty or null instead of throwing.
 */
using UnityEngine;
using UnityEngine.UI;

using soltaLix.xDictionary;

namespace soltaLix {
    public class MnAtlas : Singleton<MnAtlas> {
        public StringString stringString;
        public StringTexture stringTexture;
        public StringSprite stringSprite;

        protected override void Awake() {
            base.Awake();
            Init();
        }

        /// <summary>
        /// Called from Awake, so the wrappers are set up before other objects' Start methods run
        /// lookups on this instance.
        /// </summary>
        private void Init() {
            stringString.Init();
            stringSprite.Init();
            stringTexture.Init();
        }

        public string GetString(string key) {
            // ContainsKey is checked first, so an unknown key never reaches the indexer and never
            // raises KeyNotFoundException.
            if (!stringString.dictionary.ContainsKey(key)) {
                return string.Empty;
            }
            // The stored entry is a wrapper object, and its value_ field holds the string.
            return stringString.dictionary[key].value_;
        }

        public Texture GetTexture(string key) {
            if (!stringTexture.dictionary.ContainsKey(key)) {
                return null;
            }
            return stringTexture.dictionary[key].value_;
        }

        public Sprite GetSprite(string key) {
            if (!stringSprite.dictionary.ContainsKey(key)) {
                return null;
            }
            return stringSprite.dictionary[key].value_;
        }
    }
}
