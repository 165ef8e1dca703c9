/*
 * Maps a 0 to 1 value onto a z rotation between minMax.x and minMax.y. With (-45, 45), an input of
 * 0.5 gives 0 degrees.
 */
using UnityEngine;

public class NormalizedAngle : MonoBehaviour {
	
	public Vector2 minMax;
	
	float curValue;
	
	
	public void SetNormal (float value) {
		curValue = Mathf.Lerp (minMax.x, minMax.y, value);
		transform.localEulerAngles = new Vector3 (0, 0, curValue);
	}
}
