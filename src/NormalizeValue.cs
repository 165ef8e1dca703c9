/*
 * Stores in output the result of MathFloat.Normalize for a value, passing the output range before
 * the input range.
 */
using UnityEngine;
using soltaLix.Math;

public class NormalizeValue : MonoBehaviour {
	
	public float minIn;
	public float maxIn;
	public float minOut;
	public float maxOut;
	
	public float output;
	
	public void LerpTo (float value) {
		output = MathFloat.Normalize(minOut, maxOut, minIn, maxIn, value);
	}
}
