/*
 * Serializable record pairing a key with Android and iOS ids; idPlatform returns the Android id.
 */
using UnityEngine;

namespace soltaLix.Info
{
    [System.Serializable]
    public class InfoIdPlatform
    {
        public string key;
        public string idAndroid;
        public string idIOS;

        public string idPlatform { get { return idAndroid; } }
    }
}
