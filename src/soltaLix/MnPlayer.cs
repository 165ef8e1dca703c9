using System.Collections;
using UnityEngine;

using soltaLix.Save;

namespace soltaLix {
	/// <summary>
	/// Changes the player's saved values on behalf of the game: shop purchases pay with a negative
	/// amount, mission rewards add a positive one.
	/// </summary>
	public class MnPlayer : Singleton<MnPlayer> {
		/// <summary>
		/// Returns false and changes nothing when the cash would drop below zero, so a purchase
		/// that cannot be paid stops. With a delay the change is applied that many seconds later;
		/// the answer is given now, from the cash held now. The popup shows the amount in the
		/// notification bar of MnPopup, where the scene has one.
		/// </summary>
		public bool AddCash(int value, bool isPopup = true, float delay = 0) {
			if (!CanAdd(value)) return false;
			if (delay > 0) {
				StartCoroutine(AddCashLater(value, isPopup, delay));
			} else {
				ApplyCash(value, isPopup);
			}
			return true;
		}

		private bool CanAdd(int value) {
			return Singleton<MnSave>.ins.player.Cash + value >= 0;
		}

		private IEnumerator AddCashLater(int value, bool isPopup, float delay) {
			yield return new WaitForSeconds(delay);
			// Another payment may have been made while waiting; cash never goes below zero.
			if (!CanAdd(value)) yield break;
			ApplyCash(value, isPopup);
		}

		private void ApplyCash(int value, bool isPopup) {
			// The setter saves, raises SvPlayer.onCash and sets the "PlayerCash" pair.
			Singleton<MnSave>.ins.player.Cash += value;
			if (isPopup) Popup(value);
		}

		private void Popup(int value) {
			var popup = Singleton<MnPopup>.ins;
			if (!popup || !popup.refBar) return;
			// Same "$" suffix as the shop prices; a gain is shown with its plus sign.
			if (popup.textHeaderBar) popup.textHeaderBar.text = (value > 0 ? "+" : "") + value + "$";
			popup.ShowBar();
		}
	}
}
