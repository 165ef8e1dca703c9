/*
 * At Start, sets the named colour property on material slot matNo of the MeshRenderer's
 * per-renderer material copies.
 */
using UnityEngine;

public class TintColor : MonoBehaviour {
	
	public string propName;
	public byte matNo;
	public Color color = Color.white;
	
	
	void Start () {
		GetComponent<MeshRenderer>().materials[matNo].SetColor(propName, color);
	}
}
