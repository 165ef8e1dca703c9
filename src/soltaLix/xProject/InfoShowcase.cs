/*
 * Fills a showcase card from entry index of MnShowcase.list: the entry's textName and url values
 * go to the Text and the OpenURL, and its image keys go to the matching sprite loaders.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace soltaLix.xProject {
    public class InfoShowcase : MonoBehaviour {

        //=================
        public byte index;

        Dictionary<string, object> dictionary;

        public Text textName;
        public Tool.OpenURL openURL;
        public Tool.WwwLoadSprite[] loadSprite;

        //=================
        public void Setup() {
            if (index >= MnShowcase.list.Count) { return; }
            dictionary = MnShowcase.list[index];

            textName.text = dictionary["textName"].ToString();
            openURL.url = dictionary["url"].ToString();

            // Loader i reads the key "image" + i, so two loaders need image0 and image1.
            for (int i = 0; i < loadSprite.Length; i++) { loadSprite[i].Load(dictionary["image" + i].ToString()); }
        }

        //=================
    }

}
