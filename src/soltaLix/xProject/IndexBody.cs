/*
 * Steps the garage through vehicle bodies. IndexAdd takes the asset that GetByOrder returns for
 * the step, rebuilds the garage cache for that body's id and works out whether the body is locked.
 * OnClick then shows the price and power panel, rebuilds the preview, saves it only if the body is
 * unlocked, and claims the buy button. Refresh re-applies the current body with a step of 0.
 */
using UnityEngine;
using soltaLix.Save;
using soltaLix.AssetClass;

namespace soltaLix.xProject {
//--------------------------------------------------------------------------------
	public class IndexBody : MonoBehaviour {
		public string key;
		private Asset.DBM0 db;
		private AssetBody asset;
		private bool isLocked;
//--------------------------------------------------------------------------------
		public void Start() {
			db = Singleton<MnAsset>.ins.database.GetDB(key);
			db.GetByID(Singleton<MnSave>.ins.player.LastBody);
			Refresh();
		}
//--------------------------------------------------------------------------------
		public void IndexAdd(int value) {
			asset = (AssetBody)db.GetByOrder(value);
			Singleton<MnGarage>.ins.CreateCache(asset.id);
			SetLocked();
			OnClick();
		}
//--------------------------------------------------------------------------------
		public void Refresh() {
			IndexAdd(0);
		}
//--------------------------------------------------------------------------------
		private void SetLocked() {
			isLocked = IsLocked();
			// The unlock mark is on exactly when the body is usable. ButtonWheel reads this mark
			// to block saving or buying wheels on a locked body.
			Singleton<MnGarage>.ins.refUnlockBody.SetActive(!isLocked);
		}
//--------------------------------------------------------------------------------
		private bool IsLocked() {
			// Three ways out of locked: a price of 0, an AllVehicles purchase receipt, or the
			// body's saved owned flag. Anything else is locked.
			if (asset.price == 0) return false;
			// The receipt is consulted only after MnProduct reports isInit. Before that, price and
			// saved ownership decide alone.
			if (Singleton<MnProduct>.ins.isInit) {
				if (Singleton<MnProduct>.ins.GetProduct("AllVehicles").hasReceipt) return false;
			}
			// Reads the owned flag of the saved body entry indexed by asset id.
			if (ExtArray.Get<SvAssetBody>(ref Singleton<MnSave>.ins.asset.body, (int)asset.id, false).owned) return false;
			return true;
		}
//--------------------------------------------------------------------------------
		private void ShowUI() {
			Singleton<MnGarage>.ins.refObjPrice.SetActive(isLocked);
			Singleton<MnGarage>.ins.textPrice.text = asset.price + "$";
			Singleton<MnGarage>.ins.powersPanel.Set(asset);
		}
//--------------------------------------------------------------------------------
		private void ShowCache() {
			Singleton<MnGarage>.ins.ShowCache();
		}
//--------------------------------------------------------------------------------
		private void SaveCache() {
			// A locked body is previewed but never written to the save.
			if (isLocked) return;
			Singleton<MnGarage>.ins.SaveCache();
		}
//--------------------------------------------------------------------------------
		public void OnClick() {
			ShowUI();
			ShowCache();
			SaveCache();
			Singleton<MnGarage>.ins.onButtonBuy = OnButtonBuy;
		}
//--------------------------------------------------------------------------------
		private void OnButtonBuy() {
			if (!isLocked) return;
			if (!Singleton<MnPlayer>.ins.AddCash(-asset.price)) return;
			// The purchased body becomes the player's last body. Refresh then recomputes the lock
			// and replays OnClick, which saves the now unlocked body.
			Singleton<MnSave>.ins.player.LastBody = asset.id;
			Singleton<MnGarage>.ins.bodyTemp.owned = true;
			Singleton<MnGarage>.ins.SaveCache();
			Refresh();
		}
//--------------------------------------------------------------------------------
	}
//--------------------------------------------------------------------------------
}
