using UnityEngine;

namespace soltaLix.Builder
{
    public class BuilderPart : BuilderBase {
        public string key;
        private byte value;
        private GameObject temp;

        protected override void TryBuild() {
            if (!enabled)
                return;
            var data = GetComponentInParent<BuilderData>();
            if (!data)
                return; 
            // Dictionary indexer throws if key is missing.
            this.value = data.stringByte.dictionary[key].value_;
            this.Build();
        }
        private void Build() {
            // Drop the previous instance so rebuilds leave one child; Destroy completes at frame
            // end.
            if (temp)
                Object.Destroy(temp);
            var prefab = Singleton<MnAsset>.ins.database.GetDB(key).GetByID(value).gameObject;
            if (!prefab)
                return;
            temp = Instantiate(prefab);
            temp.transform.parent = transform;
            temp.transform.Reset();
        }
    }
}
