/*
 * Button for one asset: Setup shows the asset's sprite on the image, and Refresh runs the lock
 * step, then the selection step.
 */
namespace soltaLix.Tool.Button {
    using UnityEngine;
    using UnityEngine.UI;

    public class ButtonAsset : MonoBehaviour {
        public int index;
        public Image image;
        public GameObject iconLock;
        public GameObject iconSelection;

        [HideInInspector]
        public Asset.AssetMainM asset;

        public void Setup() {
            image.sprite = asset.sprite;
        }

        public void Refresh() {
            SetLock();
            SetSelect();
        }

        void SetLock() {
        }

        void SetSelect() {
        }
    }
}
