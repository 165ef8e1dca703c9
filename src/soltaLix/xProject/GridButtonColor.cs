/*
 * Builds the grid of color buttons. On Start it fetches the database named by key and creates one
 * prefab button per asset. Each button is parented under this grid, reset, given its index and
 * color asset, and set up. All buttons are then refreshed.
 */
using UnityEngine;
using soltaLix.AssetClass;

namespace soltaLix.xProject {
//--------------------------------------------------------------------------------
	public class GridButtonColor : MonoBehaviour {
		public string key;
		public GameObject prefab;
		//
		private Asset.DBM0 db;
		private ButtonColor[] button;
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
			button = new ButtonColor[db.asset.Length];
			for (byte i = 0; i < db.asset.Length; i++) {
				ButtonColor buttonColor = Instantiate(prefab).GetComponent<ButtonColor>();
				buttonColor.transform.SetParent(transform);
				ExtTransform.Reset(buttonColor.transform);
				button[i] = buttonColor;
				buttonColor.index = i;
				// Every asset in this database must be an AssetColor; any other type makes the
				// cast throw.
				buttonColor.asset = (AssetColor)db.asset[i];
				buttonColor.Setup();
			}
		}
//--------------------------------------------------------------------------------
		public void Refresh() {
			// Refresh can run before Start has built the buttons, for example through
			// MnGarage.RefreshGrids; until then it does nothing.
			if (button == null) return;
			for (int i = 0; i < button.Length; i++) {
				button[i].Refresh();
			}
		}
//--------------------------------------------------------------------------------
	}
//--------------------------------------------------------------------------------
}
