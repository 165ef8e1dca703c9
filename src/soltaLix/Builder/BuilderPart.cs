/*
 * Reads a byte for its key from the nearest parent BuilderData, fetches the prefab with that ID
 * from the asset database, and spawns it as a child, replacing any part spawned before.
 */
using UnityEngine;

namespace soltaLix.Builder
{
    public class BuilderPart : BuilderBase {
        public string key;
        private byte value;
        private GameObject partInstance;

        /// <summary>
        /// Does nothing while the component is disabled or when neither this object nor a parent
        /// has BuilderData.
        /// </summary>
        protected override void TryBuild() {
            if (!enabled)
                return;
            var data = GetComponentInParent<BuilderData>();
            if (!data)
                return; 
            this.value = data.stringByte.dictionary[key].value_;
            this.Build();
        }
        private void Build() {
            // Removing the previous instance first keeps at most one spawned part under this
            // object across rebuilds.
            if (partInstance)
                Object.Destroy(partInstance);
            var prefab = Singleton<MnAsset>.ins.database.GetDB(key).GetByID(value).gameObject;
            // If no prefab is found, the object is left with no part, because the old one was
            // already destroyed.
            if (!prefab)
                return;
            partInstance = Instantiate(prefab);
            partInstance.transform.parent = transform;
            partInstance.transform.Reset();
        }
    }
}
