/*
 * Forwards UI control values to one target UIItem: horizontal and vertical nudges move its anchor,
 * and scale and rotate add to its transform. Reset restores the layout the item captured at Awake.
 */
using UnityEngine;
using soltaLix.Math;

public class UICustumizeWindow : MonoBehaviour {
	public UIItem target;

	public void MoveH(float value) {
		// The anchor lives in parent-relative units, so a value of 0.1 moves the item a tenth of
		// the parent's width.
		target.AddAnchor(new Vector3(value, 0f));
	}

	public void MoveV(float value) {
		target.AddAnchor(new Vector3(0f, value));
	}

	public void Scale(float value) {
		target.transform.localScale += Vector3.one * value;
	}

	public void Rotate(float value) {
		target.transform.localEulerAngles += new Vector3(0f, 0f, value);
	}

	public void Reset() {
		target.ResetDefault();
	}
}
