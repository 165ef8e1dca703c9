/*
 * Closes KeyValue over bool keys and bool values as a non-generic class.
 */
using System;
using UnityEngine;
using soltaLix.xKeyValue;

namespace soltaLix.xDictionary
{
    [Serializable]
    public class SerializeType : KeyValue<bool, bool>
    {
    }
}
