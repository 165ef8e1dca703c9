/*
 * Keeps a one-way unlock flag in PlayerPrefs. Awake reads it, OnClick sets it true and saves it,
 * and SetButton disables the collider once it is set.
 */
using UnityEngine;
using soltaLix;

public class PlayerPrefsLockButton : MonoBehaviour {
	
	public string key;
	public bool _bool;
	
	public Collider buttonCollider;

	void Awake () {
		_bool = PlayerPrefs.GetInt(key, !_bool ? 0 : 1) == 0 ? false : true;
		SetButton();
	}
	
	void SetButton () {
		buttonCollider.enabled = !_bool;
		// Deactivating and then reactivating the object makes its components run OnDisable and
		// OnEnable again.
		gameObject.SetActive (false);
		gameObject.SetActive (true);
	}

	public void Save () {
		PlayerPrefs.SetInt (key, !_bool ? 0 : 1);
		PlayerPrefs.Save();
	}
	
	void OnClick () {
		_bool = true;
		Save();
		SetButton();
	}
}
