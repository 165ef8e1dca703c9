/*
 * Exposes a DBM1 reference and a base avatar GameObject, both set in the inspector, through the
 * singleton.
 */
using UnityEngine;

using soltaLix.Asset;

namespace soltaLix {
    /// <summary>
    /// Mn asset.
    /// </summary>
    public class MnAsset : Singleton<MnAsset> {
        public DBM1 database;

        public GameObject avatarBase;
    }
}
