/*
 * Starts the OneSignal SDK in Awake with the app and sender ids read from MnIdPlatform.
 * Notifications are set to show even while the app is in focus. The user id and push token are
 * logged when the SDK reports them.
 */
using UnityEngine;

using OneSignalPush;

namespace soltaLix {
	/// <summary>
	/// Mn one signal.
	/// </summary>
	public class MnOneSignal : Singleton<MnOneSignal> {
		protected void Awake() {
			base.Awake();
			Init();
		}

		private void Init() {
			// Both ids come from MnIdPlatform's table, which must already be loaded; otherwise
			// they are null.
			string txtIdApp = MnIdPlatform.GetIdPlatform("OneSignal-idApp");
			string txtIdSender = MnIdPlatform.GetIdPlatform("OneSignal-idSender");
			OneSignal.StartInit(txtIdApp, txtIdSender).HandleNotificationReceived(OnReceived).HandleNotificationOpened(HandleOpened).InFocusDisplaying(OneSignal.OSInFocusDisplayOption.Notification).EndInit();

			// Subscribed after EndInit; IdsAvailable only writes the two values to the log.
			OneSignal.idsAvailableDelegate += IdsAvailable;
		}

		private void IdsAvailable(string userID, string pushToken) {
			Debug.Log("Onesignal userID: " + userID);
			Debug.Log("Onesignal pushToken: " + pushToken);
		}

		private static void OnReceived(OSNotification notification) {
		}

		public static void HandleOpened(OSNotificationOpenedResult result) {
		}
	}
}
