/*
 * Switches between two object sets: True shows true_ and hides false_, False does the reverse, and
 * status records the last call. Toggle flips based on status rather than on the objects' actual
 * states.
 */
using UnityEngine;

public class ToggleObjects : MonoBehaviour {
	
	public GameObject[] true_;
	public GameObject[] false_;
	
	public bool status = true;
	
	public void SetStatus (bool value) {
		if (value) True();
		else False();
	}
	
	public void True () {
		status = true;
		foreach (GameObject t in true_) {
			t.SetActive(true);
		}
		
		foreach (GameObject f in false_) {
			f.SetActive(false);
		}
	}
	
	public void False () {
		status = false;
		foreach (GameObject t in true_) {
			t.SetActive(false);
		}
		
		foreach (GameObject f in false_) {
			f.SetActive(true);
		}
	}
	
	public void Toggle () {
		if (!status) True();
		else False();
	}
}
