/*
 * Binds four UI dropdowns to settings. The camera, control and layout dropdowns show a byte from
 * MnSave settings when enabled and write the chosen index back on change. The language dropdown
 * lists the localization languages and sets the current language from the chosen option's text.
 */
using System;
using UnityEngine.UI;
using UnityEngine;
using I2.Loc;

namespace soltaLix.xProject {
	[Obsolete("Use OnKeyValue Class")]
	public class DropdownCamera : MonoBehaviour {
		Dropdown dropdown;

		void Awake() {
			dropdown = GetComponent<Dropdown>();
			dropdown.onValueChanged.AddListener(OnValueChanged);
		}

		void OnEnable() {
			Refresh();
		}

		void Refresh() {
			// If the stored value differs from the shown one, setting it raises onValueChanged,
			// which writes the same value back.
			dropdown.value = Singleton<MnSave>.ins.settings.Camera;
		}

		void OnValueChanged(int value) {
			// The option index becomes the stored byte, so option order must match the meaning of
			// each stored number.
			Singleton<MnSave>.ins.settings.Camera = (byte) value;
		}
	}

	[Obsolete("Use OnKeyValue Class")]
	public class DropdownControl : MonoBehaviour {
		Dropdown dropdown;

		void Awake() {
			dropdown = GetComponent<Dropdown>();
			dropdown.onValueChanged.AddListener(OnValueChanged);
		}

		void OnEnable() {
			Refresh();
		}

		void Refresh() {
			dropdown.value = Singleton<MnSave>.ins.settings.Control;
		}

		void OnValueChanged(int value) {
			Singleton<MnSave>.ins.settings.Control = (byte) value;
		}
	}

	[Obsolete("Use OnKeyValue Class")]
	public class DropdownLanguage : MonoBehaviour {
		Dropdown dropdown;

		void Awake() {
			dropdown = GetComponent<Dropdown>();
			dropdown.onValueChanged.AddListener(OnValueChanged);
			RefreshOptions();
		}

		void OnEnable() {
			RefreshShownValue();
		}

		void RefreshOptions() {
			// Clearing first prevents options set up in the scene from staying in front of the
			// language list.
			dropdown.options.Clear();
			dropdown.AddOptions(LocalizationManager.GetAllLanguages(true));
		}

		void RefreshShownValue() {
			// The caption is set first, so the current language shows even when no option matches
			// it.
			dropdown.captionText.text = LocalizationManager.CurrentLanguage;

			string lang = LocalizationManager.CurrentLanguage;
			for( int i=0; i<dropdown.options.Count; i++ ) {
				// Options are matched by exact text; when none matches, the selected index stays
				// as it was.
				if (lang == dropdown.options[i].text) {
					// A changed value raises onValueChanged, which sets the same language again.
					dropdown.value = i;
					dropdown.RefreshShownValue();
					break;
				}
			}
		}

		void OnValueChanged(int value) {
			// The option text is used as the language name, as returned by GetAllLanguages.
			LocalizationManager.CurrentLanguage = dropdown.options[value].text;
		}
	}

	[Obsolete("Use OnKeyValue Class")]
	public class DropdownLayout : MonoBehaviour {
		Dropdown dropdown;

		void Awake() {
			dropdown = GetComponent<Dropdown>();
			dropdown.onValueChanged.AddListener(OnValueChanged);
		}

		void OnEnable() {
			Refresh();
		}

		void Refresh() {
			dropdown.value = Singleton<MnSave>.ins.settings.Layout;
		}

		void OnValueChanged(int value) {
			Singleton<MnSave>.ins.settings.Layout = (byte) value;
		}
	}

}
