/*
 * Configures a GoogleAnalyticsV3 component from code at startup and forwards screen names to it.
 * Awake runs Init, which fills in the tracking codes, product name, bundle identifier and a
 * composite version string, and only then activates the target's GameObject. The ids come from
 * MnIdPlatform's static table, so they are only filled if MnIdPlatform's Awake has already loaded
 * it.
 */
using UnityEngine;

namespace soltaLix.Analytics {
	/// <summary>
	/// UA analytics.
	/// </summary>
	public class MnGoogleAnalytics : Singleton<MnGoogleAnalytics> {
		public GoogleAnalyticsV3 target;

		protected void Awake() {
			base.Awake();
			Init();
		}

		private void Init() {
			SetIDs();
			SetApp();
			SetVersion();

			// Activation comes last so the component starts up with every field already set.
			target.gameObject.SetActive(true);
		}

		private void SetIDs() {
			target.IOSTrackingCode = MnIdPlatform.GetIdPlatform("Google-idAnalytics");
			target.androidTrackingCode = MnIdPlatform.GetIdPlatform("Google-idAnalytics");
			target.otherTrackingCode = MnIdPlatform.GetIdPlatform("Google-idAnalytics");
		}

		private void SetApp() {
			target.productName = Application.productName;
			target.bundleIdentifier = Application.identifier;
		}

		private void SetVersion() {
			string id = MnIdPlatform.GetIdPlatform("AppBundleId");
			// For example, id "A", version "1.0" on Android gives "A - 1.0 - Android".
			string ver = id + " - " + Application.version + " - " + Application.platform;
			target.bundleVersion = ver;
		}

		/// <summary>
		/// Log Screen function.
		/// </summary>
		public void LogScreen(string screenName) {
			target.LogScreen(screenName);
		}
	}
}
