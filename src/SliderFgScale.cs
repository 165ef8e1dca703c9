/*
 * Rescales the object's y axis whenever slider changes, mapping normalizedValue 0..1 onto -1..1.
 * For example, 0.75 gives 0.5, and 0.5 collapses the axis to zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderFgScale : MonoBehaviour {
	
	public Slider slider;
	
	Vector3 scale = Vector3.one;
	

	void Awake () {
		slider.onValueChanged.AddListener( (float a) => {
			Refresh();
		});
	}

	public void Refresh () {
		scale.y = (slider.normalizedValue-0.5f) * 2;
		transform.localScale = scale;
	}
}
