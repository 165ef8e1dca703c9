using System.Runtime.Serialization;
using UnityEngine;

using soltaLix.Save;

namespace soltaLix {
	/// <summary>
	/// Holds the saved data of the game. Everything is created and loaded in Awake, so other
	/// components can read MnSave.ins.player and the rest from their Start.
	/// </summary>
	public class MnSave : Singleton<MnSave> {
		[System.NonSerialized] public SvPlayer player;
		[System.NonSerialized] public SvSettings settings;
		[System.NonSerialized] public SvProfile profile;
		[System.NonSerialized] public SvAsset asset;

		protected override void Awake() {
			base.Awake();
			// A duplicate is being destroyed by the base; only the kept instance loads.
			if (ins != this) return;
			Init();
		}

		private void Start() {
			if (ins != this) return;
			// The asset save is sized from MnAsset's database; if MnAsset woke after this
			// component, it is loaded here instead.
			if (asset.body == null) LoadAsset();
		}

		private void Init() {
			// The serialization constructors are the only ones these classes have; a null info
			// keeps the field defaults.
			var context = new StreamingContext(StreamingContextStates.All);

			player = new SvPlayer(null, context);
			player.Init();
			player.Load();

			settings = new SvSettings(null, context);
			settings.Init();
			settings.Load();

			profile = new SvProfile(null, context);
			profile.Init();
			profile.Load();

			asset = new SvAsset();
			asset.Init();
			LoadAsset();
		}

		private void LoadAsset() {
			if (!Singleton<MnAsset>.ins || !Singleton<MnAsset>.ins.database) {
				Debug.LogWarning("MnSave: no MnAsset database yet");
				return;
			}
			asset.Load();
		}
	}
}
