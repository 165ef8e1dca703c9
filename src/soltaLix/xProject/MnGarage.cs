using System;
using UnityEngine;
using UnityEngine.UI;
using soltaLix.Builder;
using soltaLix.Save;
namespace soltaLix.xProject {

	/// <summary>
	/// Keeps bodyTemp, a working copy of one body. CreateCache clones the saved entry for a body id
	/// into bodyTemp. ShowCache rebuilds the 3D preview from bodyTemp. SaveCache stores a clone as
	/// the save's current body. Both CreateCache and SaveCache refresh the wheel and color grids.
	/// ResetCache reloads the player's last body and shows it. The buy button runs whichever
	/// handler the last clicked body or wheel button installed.
	/// </summary>
	public class MnGarage : Singleton<MnGarage> {
		public Text textPrice;
		public GameObject refObjPrice;
		public GameObject refUnlockBody;
		public PowersPanel powersPanel;
		public GridButtonWheel gridButtonWheel;
		public GridButtonColor gridButtonColor;
		public Transform buildPivot;
		public GameObject builderPrefab;
		public BuilderData builderData;
		RCC_CarControllerV3 controller;
		public SvAssetBody bodyTemp;
		static Action ads;
		/// <summary>
		/// Starts as an empty delegate, so pressing buy before any button has been clicked does
		/// nothing instead of throwing.
		/// </summary>
		public Action onButtonBuy = delegate () { };
//--------------------------------------------------------------------------------
		public void OnButtonBuy() {
			onButtonBuy();
		}
//--------------------------------------------------------------------------------
		public void OnButtonSelect() {
			
		}
//--------------------------------------------------------------------------------
		public void RefreshGrids() {
			gridButtonWheel.Refresh();
			gridButtonColor.Refresh();
		}
//--------------------------------------------------------------------------------
		public void ShowCache() {
			// builderData must already reference a preview. Unity destroys the old object at the
			// end of the frame, while the new builder is created and built at once.
			Destroy(builderData.gameObject);
			GameObject builderObject = Instantiate(builderPrefab, buildPivot);
			ExtTransform.Reset(builderObject.transform);
			builderData = builderObject.GetComponent<BuilderData>();
			builderData.stringByte = bodyTemp.GetBuilderData();
			builderData.TryBuildBase();
		}
//--------------------------------------------------------------------------------
		public void SaveCache() {
			Debug.Log("SaveCache");
			Singleton<MnSave>.ins.asset.BodyCurrent = bodyTemp.Cloned();
			RefreshGrids();
		}
//--------------------------------------------------------------------------------
		public void ResetCache() {
			CreateCache(Singleton<MnSave>.ins.player.LastBody);
			ShowCache();
		}
//--------------------------------------------------------------------------------
		public void CreateCache(int idBody) {
			bodyTemp = ExtArray.Get<SvAssetBody>(Singleton<MnSave>.ins.asset.body, idBody).Cloned();
			// The id is stored as a byte, so ids above 255 wrap; for example 256 becomes 0.
			bodyTemp.id = (byte)idBody;
			RefreshGrids();
		}
//--------------------------------------------------------------------------------
	}
//--------------------------------------------------------------------------------
}
