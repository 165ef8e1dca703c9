/*
 * Generic serializable array of key-value entries, indexed into a dictionary by key the first time
 * Init runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace soltaLix.xDictionary
{
    [Serializable]
    public class KeyValue<K, V>
    {
        public soltaLix.xKeyValue.KeyValue<K, V>[] array;

        bool isInit = false;
        public Dictionary<K, soltaLix.xKeyValue.KeyValue<K, V>> dictionary = new Dictionary<K, soltaLix.xKeyValue.KeyValue<K, V>>();

        public void Init()
        {
            if (isInit) { return; }
            isInit = true;

            if (array == null) { return; }
            for (int i = 0; i < array.Length; i++)
            {
                // When keys repeat, the dictionary keeps the last entry in array order.
                dictionary[array[i].key_] = array[i];
            }
        }
    }
}
