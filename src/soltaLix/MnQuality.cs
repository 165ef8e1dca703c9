using System;
using UnityEngine;

namespace soltaLix {
	/// <summary>
	/// The graphics quality level, as an index into the project's quality levels.
	/// </summary>
	public class MnQuality : Singleton<MnQuality> {
		/// <summary>
		/// Raised after each change of level. The empty start needs no null check.
		/// </summary>
		public static Action onChange = delegate { };

		[NonSerialized] public int valueCurrent;

		protected override void Awake() {
			base.Awake();
			if (ins != this) return;
			valueCurrent = QualitySettings.GetQualityLevel();
		}

		/// <summary>
		/// An unchanged level does nothing. Expensive changes (anti-aliasing) are applied too.
		/// </summary>
		public void SetValue(int value) {
			if (valueCurrent == value) return;
			QualitySettings.SetQualityLevel(value, true);
			valueCurrent = QualitySettings.GetQualityLevel();
			onChange();
		}
	}
}
