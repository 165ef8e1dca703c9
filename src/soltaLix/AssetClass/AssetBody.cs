/*
 * Part asset holding gearInfos alongside its inherited performance info; Awake calls Set.
 */
namespace soltaLix.AssetClass
{
    using UnityEngine;
    using soltaLix.Asset;
    using soltaLix.Vehicle;
    using soltaLix.xDictionary;

    public class AssetBody : AssetPart
    {
        public GearInfo[] gearInfos;

        private void Awake()
        {
            this.Set();
        }
        private void Set()
        {
        }
    }
}
