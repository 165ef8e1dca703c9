/*
 * Loads key-to-id pairs from the XML TextAsset "InfoIdPlatform" in Resources into a static
 * dictionary during Awake, then serves them by key through a static getter. Other managers read
 * their service ids here, so this Awake has to run before theirs.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;

namespace soltaLix {
	/// <summary>
	/// Mn id platform.
	/// </summary>
	public class MnIdPlatform : Singleton<MnIdPlatform> {
		private static Dictionary<string, string> infoIdPlatform = new Dictionary<string, string>();

		protected override void Awake() {
			base.Awake();
			Init();
		}

		private void Init() {
			infoIdPlatform = new Dictionary<string, string>();
			infoIdPlatform.Clear();

			XmlDocument dataXml = new XmlDocument();
			TextAsset dataFile = (TextAsset)Resources.Load("InfoIdPlatform");
			dataXml.LoadXml(dataFile.text);

			string idTag = "key";
			idTag = "idAndroid";
			// Each InfoIdPlatform element needs a "key" child and an idAndroid child. A repeated
			// key makes Add throw.
			XmlNodeList nodelist = dataXml.GetElementsByTagName("InfoIdPlatform");
			foreach (XmlNode info in nodelist) {
				string txtkey = info["key"].InnerText;
				string txtId = info[idTag].InnerText;
				infoIdPlatform.Add(txtkey, txtId);
			}
		}

		public static string GetIdPlatform(string key) {
			// An empty key returns string.Empty. An unknown key returns null, because TryGetValue
			// leaves value at its default. A null key makes TryGetValue throw.
			if (key == string.Empty) {
				return string.Empty;
			}

            string value = null;
			infoIdPlatform.TryGetValue(key, out value);

			return value;
		}
	}
}
