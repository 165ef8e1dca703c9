/*
 * Activates every object in activate and deactivates every object in deactivate. Both runs
 * activation first, so an object listed in both ends up inactive.
 */
using UnityEngine;

public class TargetActivator : MonoBehaviour {
	
	public GameObject[] activate;
	public GameObject[] deactivate;
	
	public void Both () {
		Activate();
		Deactivate();
	}
	
	public void Activate () {
		foreach (GameObject g in activate) {
			g.SetActive(true);
		}
	}
	public void Deactivate () {
		foreach (GameObject g in deactivate) {
			g.SetActive(false);
		}
	}
}
