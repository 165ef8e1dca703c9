/*
 * Shows one wheel choice in the garage grid. Setup sets the sprite once. Refresh reads the
 * garage's temporary body for ownership and the saved current body for selection, then sets the
 * lock and selection icons. OnClick shows the price, previews the wheel through the garage cache,
 * saves it when allowed, and points the garage's buy button at this wheel. A buy charges the
 * price, marks the wheel owned in the temporary body, saves, and then replays OnClick.
 */
using UnityEngine;
using UnityEngine.UI;
using soltaLix.AssetClass;

namespace soltaLix.xProject {
//--------------------------------------------------------------------------------
	public class ButtonWheel : MonoBehaviour {
		public int index;
		public Image image;
		public GameObject iconLock;
		public GameObject iconSelection;
		[System.NonSerialized] public AssetWheel asset;
		/// <summary>
		/// Cached by Refresh. ShowUI, ShowCache, SaveCache and OnButtonBuy read it and do not
		/// recompute it, so Refresh must run before they are used.
		/// </summary>
		private bool isLocked;
		private bool isSelected;
//--------------------------------------------------------------------------------
		public void Setup() {
			image.sprite = asset.sprite;
		}
//--------------------------------------------------------------------------------
		public void Refresh() {
			SetLocked();
			SetSelected();
		}
//--------------------------------------------------------------------------------
		private void SetLocked() {
			isLocked = IsLocked();
			iconLock.SetActive(isLocked);
		}
//--------------------------------------------------------------------------------
		private bool IsLocked() {
			// A wheel with price 0 is never locked, whatever the ownership array holds.
			if (asset.price == 0) return false;
			// Reads this wheel's owned flag from the temporary body's wheel array, indexed by
			// asset id. A false flag means the wheel is locked.
			if (!ExtArray.Get<bool>(ref Singleton<MnGarage>.ins.bodyTemp.wheel,
				(int)asset.id,
				false,
				false)) return true;
			return false;
		}
//--------------------------------------------------------------------------------
		private void SetSelected() {
			isSelected = IsSelected();
			iconSelection.SetActive(isSelected);
		}
//--------------------------------------------------------------------------------
		private bool IsSelected() {
			// Compares with the saved current body, not the temporary one, so the mark follows the
			// committed choice rather than a preview.
			if (Singleton<MnSave>.ins.asset.BodyCurrent.curWheel == asset.id) return true;
			return false;
		}
//--------------------------------------------------------------------------------
		private void ShowUI() {
			Singleton<MnGarage>.ins.refObjPrice.SetActive(isLocked);
			Singleton<MnGarage>.ins.textPrice.text = asset.price + "$";
		}
//--------------------------------------------------------------------------------
		private void ShowCache() {
			// The committed wheel is kept before the preview overwrites it, so a locked preview
			// can be undone.
			byte committed = Singleton<MnGarage>.ins.bodyTemp.curWheel;
			Singleton<MnGarage>.ins.bodyTemp.curWheel = asset.id;
			Singleton<MnGarage>.ins.ShowCache();
			// A locked wheel is only shown: the cache keeps the committed choice.
			if (isLocked) Singleton<MnGarage>.ins.bodyTemp.curWheel = committed;
		}
//--------------------------------------------------------------------------------
		private void SaveCache() {
			// A locked wheel can be previewed but is never written to the save, nor is a locked
			// body (the garage's unlock mark is off while one is previewed).
			if (isLocked || !Singleton<MnGarage>.ins.refUnlockBody.activeSelf) return;
			Singleton<MnGarage>.ins.SaveCache();
		}
//--------------------------------------------------------------------------------
		public void OnClick() {
			ShowUI();
			ShowCache();
			SaveCache();
			// From here on the garage's buy button acts on this wheel, until another button's
			// OnClick replaces the handler.
			Singleton<MnGarage>.ins.onButtonBuy = OnButtonBuy;
		}
//--------------------------------------------------------------------------------
		private void OnButtonBuy() {
			// A buy does nothing if the wheel is already owned, or if the body itself is locked
			// (the garage's unlock mark is off).
			if (!isLocked || !Singleton<MnGarage>.ins.refUnlockBody.activeSelf) return;
			// A negative amount spends the price. When AddCash reports false, nothing is marked or
			// saved.
			if (!Singleton<MnPlayer>.ins.AddCash(-asset.price)) return;
			Singleton<MnGarage>.ins.bodyTemp.curWheel = asset.id;
			ExtArray.Set<bool>(ref Singleton<MnGarage>.ins.bodyTemp.wheel, asset.id, true);
			Singleton<MnGarage>.ins.SaveCache();
			// SaveCache refreshes the garage grids, and for a button in the wheel grid that
			// recomputes isLocked as false. The replayed OnClick therefore hides the price and
			// saves the selection.
			OnClick();
		}
//--------------------------------------------------------------------------------
	}
//--------------------------------------------------------------------------------
}
