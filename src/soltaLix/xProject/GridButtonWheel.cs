/*
 * Builds the wheel button grid. Start looks up the database by key and creates one prefab button
 * for each asset. Each button gets its index and wheel asset, and Setup is called. A Refresh then
 * sets every button's lock and selection icons.
 */
using UnityEngine;
using soltaLix.AssetClass;

namespace soltaLix.xProject {
//--------------------------------------------------------------------------------
	public class GridButtonWheel : MonoBehaviour {
		public string key;
		public GameObject prefab;
		//
		private Asset.DBM0 db;
		private ButtonWheel[] button;
//--------------------------------------------------------------------------------
		private void Start() {
			GetDB();
			CreateButtons();
			Refresh();
		}
//--------------------------------------------------------------------------------
		private void GetDB() {
			db = Singleton<MnAsset>.ins.database.GetDB(key);
		}
//--------------------------------------------------------------------------------
		private void CreateButtons() {
			button = new ButtonWheel[db.asset.Length];
			for (byte i = 0; i < db.asset.Length; i++) {
				ButtonWheel buttonWheel = Instantiate(prefab).GetComponent<ButtonWheel>();
				buttonWheel.transform.SetParent(transform);
				ExtTransform.Reset(buttonWheel.transform);
				button[i] = buttonWheel;
				buttonWheel.index = i;
				// Every asset in this database must be an AssetWheel, or the cast throws.
				buttonWheel.asset = (AssetWheel)db.asset[i];
				buttonWheel.Setup();
			}
		}
//--------------------------------------------------------------------------------
		public void Refresh() {
			// The garage may call Refresh before Start has created the buttons; the null check
			// makes that call do nothing.
			if (button == null) return;
			for (int i = 0; i < button.Length; i++) {
				button[i].Refresh();
			}
		}
//--------------------------------------------------------------------------------
	}
//--------------------------------------------------------------------------------
}
