/*
 * Fills the garage stats panel from a body asset: its name, localized class letter, tier sprite,
 * income visibility, and three sliders with labels. The sliders and labels read the top speed,
 * torque and steering angle from the RCC controller on the asset's object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using soltaLix.Save;
using soltaLix.AssetClass;

namespace soltaLix.xProject {
//--------------------------------------------------------------------------------
	public class PowersPanel : MonoBehaviour {
		public Text[] infos;
		public Slider[] sliders;
		public Text[] labels;
		public Image imageTier;
		public GameObject textIncome;
//--------------------------------------------------------------------------------
		public void Set(AssetBody assetBody) {
			infos[0].text = assetBody.assetName;
			// Tiers 0 to 3 map to D, C, B and A; any other tier keeps the default A.
			string txt = "A"; switch (assetBody.tier) {
			case 0: txt = "D"; break;
			case 1: txt = "C"; break;
			case 2: txt = "B"; break;
			case 3: txt = "A"; break;
			}
			infos[1].text = MnLocalize.Get("0Class").Replace("{[0]}", txt);
			imageTier.sprite = Singleton<MnAtlas>.ins.GetSprite("Tier" + assetBody.tier);
			textIncome.SetActive(assetBody.tier > 0);
			// The asset's object must carry an RCC_CarControllerV3, or the reads below fail.
			RCC_CarControllerV3 controller = assetBody.GetComponent<RCC_CarControllerV3>();
			// Each slider is scaled by a fixed maximum: maxspeed 125 gives 0.5. The speed label
			// shows maxspeed × 2, so 125 reads 250 Km/h.
			sliders[0].value = controller.maxspeed / 250f;
			sliders[1].value = controller.engineTorque / 3000f;
			sliders[2].value = controller.steerAngle / 45f;
			labels[0].text= (controller.maxspeed * 2).ToString("F0") + " Km/h";
			labels[1].text = controller.engineTorque.ToString("F1");
			labels[2].text = controller.steerAngle.ToString("F1");
		}
//--------------------------------------------------------------------------------
	}
//--------------------------------------------------------------------------------
}
