/*
 * Maps string keys to sprite entries; the first Init builds the dictionary from the serialized
 * array.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using soltaLix.xKeyValue;

namespace soltaLix.xDictionary
{
    [Serializable]
    public class StringSprite
    {
        public soltaLix.xKeyValue.StringSprite[] array;

        bool isInit = false;
        public Dictionary<string, soltaLix.xKeyValue.StringSprite> dictionary = new Dictionary<string, soltaLix.xKeyValue.StringSprite>();

        public void Init()
        {
            if (isInit) { return; }
            isInit = true;

            if (array == null) { return; }
            for (int i = 0; i < array.Length; i++)
            {
                // Entries are stored whole, so a lookup returns the entry rather than the sprite
                // alone.
                dictionary[array[i].key_] = array[i];
            }
        }
    }
}
