/*
 * Drives one colour swatch in the garage. Setup copies the asset's sprite and tint, and Refresh
 * recomputes the lock and selection icons. A click shows the price panel and previews the colour
 * through the garage's temporary body. It saves that choice unless the colour or body is locked,
 * then hands the garage's buy button this swatch's purchase handler. Refresh should run before a
 * click, because the click reads the cached lock flag rather than recomputing it.
 */
using UnityEngine;
using UnityEngine.UI;
using soltaLix;
using soltaLix.xProject;
using soltaLix.AssetClass;

using UnityEngine.EventSystems;

namespace soltaLix.xProject
{
    public class ButtonColor : MonoBehaviour
    {
        public int index;

        public Image image;

        public GameObject iconLock;
        public GameObject iconSelection;

        [System.NonSerialized]
        public AssetColor asset;

        bool isLocked;
        bool isSelected;

        public void Setup()
        {
            image.sprite = asset.sprite;

            image.color = asset.color;
        }

        public void Refresh()
        {
            SetLocked();

            SetSelected();
        }

        void SetLocked()
        {
            isLocked = IsLocked();

            iconLock.SetActive(isLocked);
        }

        /// <summary>
        /// A colour is locked unless it is free (price 0) or the garage's temporary body marks this
        /// colour id as owned.
        /// </summary>
        bool IsLocked()
        {
            // the free asset
            if (asset.price == 0)
            {
                return false;
            }

            // owned
            if (ExtArray.Get<bool>(ref Singleton<MnGarage>.ins.bodyTemp.color, asset.id, false, false))
            {
                return false;
            }

            return true;
        }

        void SetSelected()
        {
            isSelected = IsSelected();

            iconSelection.SetActive(isSelected);
        }

        bool IsSelected()
        {
            // Compares against the saved current body's colour, not the garage's temporary body.
            if (Singleton<MnSave>.ins.asset.BodyCurrent.curColor == asset.id)
            {
                return true;
            }

            return false;
        }

        void ShowUI()
        {
            // show buy button

            Singleton<MnGarage>.ins.refObjPrice.SetActive(isLocked);

            Singleton<MnGarage>.ins.textPrice.text = asset.price.ToString() + "$";
        }

        void ShowCache()
        {
            // Example: committed colour 2, click locked colour 5: the garage shows 5, then
            // curColor goes back to 2.
            byte committed = Singleton<MnGarage>.ins.bodyTemp.curColor;

            Singleton<MnGarage>.ins.bodyTemp.curColor = asset.id;

            Singleton<MnGarage>.ins.ShowCache();

            // A locked colour is only shown: the cache keeps the committed choice.
            if (isLocked)
            {
                Singleton<MnGarage>.ins.bodyTemp.curColor = committed;
            }
        }

        /// <summary>
        /// Locked colours are only previewed, never written to the cache; nor is a locked body
        /// (the garage's unlock mark is off while one is previewed).
        /// </summary>
        void SaveCache()
        {
            if (isLocked || !Singleton<MnGarage>.ins.refUnlockBody.activeSelf)
            {
                return;
            }

            Singleton<MnGarage>.ins.SaveCache();
        }

        public void OnClick()
        {
            ShowUI();

            ShowCache();

            SaveCache();

            // Rebinding on every click means the buy button always acts on the most recently
            // clicked swatch.
            Singleton<MnGarage>.ins.onButtonBuy = OnButtonBuy;
        } // OnClick

        void OnButtonBuy()
        {
            if (isLocked == false || !Singleton<MnGarage>.ins.refUnlockBody.activeSelf)
            {
                return;
            }

            // If AddCash reports false, stop before the colour is marked owned or saved.
            if ( Singleton<MnPlayer>.ins.AddCash(-asset.price, false) == false)
            {
                return;
            }

            Singleton<MnGarage>.ins.bodyTemp.curColor = asset.id;

            ExtArray.Set<bool>(ref Singleton<MnGarage>.ins.bodyTemp.color, asset.id, true, true);

            Singleton<MnGarage>.ins.SaveCache();

            // isLocked is not recomputed here, but curColor already equals this id, so ShowCache's
            // revert leaves the bought colour in place.
            OnClick();
        } // OnButtonBuy
    }
}
