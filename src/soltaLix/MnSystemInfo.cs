/*
 * Decides at Awake whether this is a test device. It uses the inspector flag, or matches
 * SystemInfo.deviceUniqueIdentifier against the idDevice entries of a downloaded XML list. The
 * result goes out through the static onTestDevice callback. With maxSleep above zero, the download
 * is awaited by blocking the main thread in naps of stepSleep milliseconds; otherwise the
 * coroutine yields until the download ends.
 */
using System;
using System.Collections;
using System.Text;
using System.Threading;
using System.Xml;
using UnityEngine;

namespace soltaLix {
	public class MnSystemInfo : Singleton<MnSystemInfo> {
		public static System.Action<bool> onTestDevice = (bool a) => {};

        public string key = "MnSystemInfo";
        private string keyValue;
		[Header("Device")]
		public bool isTestDevice = false;
		public string idDevice;
		[Header("Load")]
		public int maxSleep = 2000;
		public int stepSleep = 200;

		protected override void Awake() {
			base.Awake();
			Init();
		}

		private void Init() {
			idDevice = SystemInfo.deviceUniqueIdentifier;
			Debug.Log("idDevice: " + idDevice);
			keyValue = MnIdPlatform.GetIdPlatform(key);
			if (isTestDevice) {
				OnTestDevice();
			} else {
				StartCoroutine(TryLoad());
			}
		}

		private IEnumerator TryLoad() {
			var www = new WWW(keyValue);
			if (maxSleep > 0) {
				var sleepTime = 0f;
				while (!www.isDone) {
					// The budget is in milliseconds: with 2000 and 200, eleven naps (2200 ms) run
					// before giving up.
					if (sleepTime > maxSleep) break;
					sleepTime += stepSleep;
					Thread.Sleep(stepSleep);
				}
				Debug.Log("sleepTime: " + sleepTime);
			} else {
				yield return www;
			}

			// A blocking wait that ran out leaves the download unfinished, which counts as an error.
			if (www.isDone && string.IsNullOrEmpty(www.error)) {
				string resData = Encoding.UTF8.GetString(www.bytes);
				var xml = new XmlDocument();
				xml.XmlResolver = null;
				xml.LoadXml(resData);
				var root = xml.GetElementsByTagName("Info");
				foreach (XmlNode node in root) {
					if (idDevice != node["idDevice"].InnerText) continue;
					isTestDevice = true;
					break;
				}
			} else {
				Debug.LogError(www.error);
			}
			// Also reached after a failed download, reporting the flag as it stands.
			OnTestDevice();
			
			www.Dispose();
			www = null;
			yield return null;
		}

		private void OnTestDevice() {
			Debug.Log("OnTestDevice: " + isTestDevice);
			onTestDevice(isTestDevice);
		}
	}
}
