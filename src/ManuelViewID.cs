/*
 * Holds a manually assigned integer view ID, with Awake running Set.
 */
using UnityEngine;

public class ManuelViewID : MonoBehaviour {
	public int manuelViewID;

	void Awake () {
		Set();
	}

	void Set () {

	}
}
