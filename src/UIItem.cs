/*
 * Makes a UI element whose anchor, scale and Z rotation a player can adjust and that remembers
 * them between sessions. Awake captures the scene layout for ResetDefault. OnEnable then overlays
 * any values saved in PlayerPrefs under keys built from itemName. OnDisable writes them back.
 * Because Awake runs before the first OnEnable, the defaults are always the scene values and never
 * the saved ones.
 */
using UnityEngine;
using soltaLix.Math;

public class UIItem : MonoBehaviour {
	public string itemName;
	public Vector2 offset1;

	RectTransform rectTransform;
	Vector2 defAnc;
	Vector2 defPos;
	float defSc;
	float defRot;

	void Awake() {
		rectTransform = GetComponent<RectTransform>();
		defAnc = rectTransform.anchorMax;
		defPos = rectTransform.anchoredPosition;
		// Scale is kept as one number taken from z and is always restored as a uniform scale.
		defSc = rectTransform.localScale.z;
		defRot = rectTransform.localEulerAngles.z;
	}

	/// <summary>
	/// Puts back the layout the scene gave the item, as captured in Awake.
	/// </summary>
	public void ResetDefault() {
		rectTransform.anchorMax = defAnc;
		// Min and max are set to the same point, so the item is pinned to a single spot of its
		// parent and does not stretch.
		rectTransform.anchorMin = defAnc;
		rectTransform.anchoredPosition = defPos;
		rectTransform.localScale = Vector3.one * defSc;
		rectTransform.localEulerAngles = Vector3.forward * defRot;
	}

	public void AddAnchor(Vector2 value) {
		Vector2 anc = rectTransform.anchorMax;
		anc = anc + value;
		anc = MathVector2.Clamp(anc, 0f, 1f);
		rectTransform.anchorMax = anc;
		rectTransform.anchorMin = anc;
		// Pixel offset grows linearly from the centre: with offset1.x 40 and anchor x 0.75 the
		// item moves 2*0.25*40 = 20 to the right, with anchor 0.5 it moves 0, and with anchor 0 it
		// moves -40.
		rectTransform.anchoredPosition = new Vector2(offset1.x * 2f * (anc.x - 0.5f), offset1.y * 2f * (anc.y - 0.5f));
	}

	void OnEnable() {
		Vector2 anc = rectTransform.anchorMax;
		anc.x = PlayerPrefs.GetFloat("itemAx_" + itemName, anc.x);
		anc.y = PlayerPrefs.GetFloat("itemAy_" + itemName, anc.y);
		rectTransform.anchorMax = anc;
		rectTransform.anchorMin = anc;
		rectTransform.anchoredPosition = new Vector2(offset1.x * 2f * (anc.x - 0.5f), offset1.y * 2f * (anc.y - 0.5f));

		rectTransform.localScale = Vector3.one * PlayerPrefs.GetFloat("itemSc_" + itemName, rectTransform.localScale.z);
		rectTransform.localEulerAngles = Vector3.forward * PlayerPrefs.GetFloat("itemRot_" + itemName, rectTransform.localEulerAngles.z);
	}

	void OnDisable() {
		PlayerPrefs.SetFloat("itemAx_" + itemName, rectTransform.anchorMax.x);
		PlayerPrefs.SetFloat("itemAy_" + itemName, rectTransform.anchorMax.y);

		PlayerPrefs.SetFloat("itemSc_" + itemName, rectTransform.localScale.z);
		PlayerPrefs.SetFloat("itemRot_" + itemName, rectTransform.localEulerAngles.z);

		// Writes the four values per item to disk.
		PlayerPrefs.Save();
	}
}
