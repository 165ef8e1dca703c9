/*
 * Loads up to three PlayerPrefs values on enable and saves them on demand, each gated by its own
 * save flag and all under the same key.
 */
using UnityEngine;


public class PlayerPrefsButton : MonoBehaviour {
	
	public int price;
	public string key;

	public bool _bool;
	public float _float;
	public string _string;
	
	public bool saveBool;
	public bool saveFloat;
	public bool saveString;
	
	
	void OnEnable () {
		// Bools are stored as 0 or 1, and the current inspector value is the fallback when the key
		// is absent.
		if (saveBool) _bool = PlayerPrefs.GetInt(key, !_bool ?  0 : 1) == 0 ? false : true;
		if (saveFloat) _float = PlayerPrefs.GetFloat (key, _float);
		if (saveString) _string = PlayerPrefs.GetString (key, _string);
	}

	public void Save () {
		if (saveBool) PlayerPrefs.SetInt (key, !_bool ? 0 : 1);
		if (saveFloat) PlayerPrefs.SetFloat (key, _float);
		if (saveString) PlayerPrefs.SetString (key, _string);
		PlayerPrefs.Save();
	}
}
