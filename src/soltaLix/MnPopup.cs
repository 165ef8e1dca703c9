/*
 * Controls three popups: a window with accept and decline, a notification bar and a mini
 * notification. Other code assigns the static actions and then calls Show, and the UI buttons call
 * the OnAccept and OnDecline methods. A handler invokes its action only when one is set and then
 * clears that popup's actions, so each callback fires at most once.
 */
using UnityEngine;
using UnityEngine.UI;

using Action = System.Action;

namespace soltaLix {
	/// <summary>
	/// Mn popup.
	/// </summary>
	public class MnPopup : Singleton<MnPopup> {
		[Header("Popup Window")]
		public GameObject refWindow;

		public GameObject refWindowAccept;
		public Text textHeaderWindow;
		public Text textInfoWindow;
		public Image imageIconWindow;
		public static Action onAcceptWindow;
		public static Action onDeclineWindow;

		[Header("Notification Bar")]
		public GameObject refBar;

		public Text textHeaderBar;
		public Image imageIconBar;
		public static Action onAcceptBar;

		[Header("Notification Mini")]
		public GameObject refMini;

		public Image imageIconMini;
		public static Action onAcceptMini;

		//__________________________________________________________________________________
		public void ShowWindow() {
			// The accept button is shown only when onAcceptWindow is set, so assign it before
			// calling ShowWindow.
			refWindowAccept.SetActive(onAcceptWindow != null);
			refWindow.SetActive(true);
		}

		public void OnAcceptWindow() {
			if (onAcceptWindow != null) {
				onAcceptWindow();
				// Both window actions are cleared after the call, so any action assigned from
				// inside the callback is lost.
				SetNullWindow();
			}
		}

		public void OnDeclineWindow() {
			if (onDeclineWindow != null) {
				// Declining also clears onAcceptWindow. With no decline action, nothing runs and
				// both actions stay as they are.
				onDeclineWindow();
				SetNullWindow();
			}
		}

		private void SetNullWindow() {
			onAcceptWindow = null;
			onDeclineWindow = null;
		}

		public void ShowBar() {
			refBar.SetActive(true);
		}

		public void OnAcceptBar() {
			if (onAcceptBar != null) {
				onAcceptBar();
				// Cleared after invoking, as with the window.
				SetNullBar();
			}
		}

		private void SetNullBar() {
			onAcceptBar = null;
		}

		public void ShowMini() {
			refMini.SetActive(true);
		}

		public void OnAcceptMini() {
			if (onAcceptMini != null) {
				onAcceptMini();
				SetNullMini();
			}
		}

		private void SetNullMini() {
			onAcceptMini = null;
		}
	}
}
