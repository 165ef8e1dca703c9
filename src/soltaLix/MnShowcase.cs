/*
 * Downloads an XML list from a URL resolved through MnIdPlatform at Awake and turns every Info
 * element into a dictionary that maps child name to text. It then drops the entry whose key
 * matches this app's identifier, sets isLoad and fires onLoad. Listeners that subscribe after the
 * download finishes must check isLoad instead.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

namespace soltaLix {
	public class MnShowcase : Singleton<MnShowcase> {
        public string key = "MnShowcase";
        private string keyValue;
		public static List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
		public static System.Action onLoad = () => {};
		public static bool isLoad = false;

		protected override void Awake() {
			base.Awake();
			Init();
		}
				
		private void Init() {
			keyValue = MnIdPlatform.GetIdPlatform(key);
			StartCoroutine(TryLoad());
		}

		private void OnLoad(string value) {
			var xml = new XmlDocument();
			xml.XmlResolver = null;
			xml.LoadXml(value);
			var root = xml.GetElementsByTagName("Info");
			foreach (XmlNode node in root) {
				var info = new Dictionary<string, object>();
				foreach (XmlElement child in node) {
					info[child.Name] = child.InnerText;
				}
				list.Add(info);
			}
			for (int i=0; i < list.Count; i++) {
				// Only the first match is removed, and an entry with no key child throws at this
				// lookup.
				if (list[i]["key"] as string != Application.identifier) continue;
				list.RemoveAt(i);
				break;
			}
			isLoad = true;
			onLoad();
		}

		private IEnumerator TryLoad() {
			var www = new WWW(keyValue);
			yield return www;
			if (string.IsNullOrEmpty(www.error)) {
				OnLoad(www.text);
			} else {
				Debug.LogError(www.error);
			}
			www.Dispose();
			www = null;
			yield return null;
		}
	}
}
