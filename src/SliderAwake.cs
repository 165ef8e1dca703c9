/*
 * On Awake, sets the sibling Slider's value from the PlayerPrefs float stored under key, or to
 * defaultValue if the key is absent.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderAwake : MonoBehaviour {
	
	public string key;
	public float defaultValue;
	
	void Awake () {
		GetComponent<Slider>().value = PlayerPrefs.GetFloat (key, defaultValue);
	}
}
