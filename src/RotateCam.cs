/*
 * Turns the object by a drag delta scaled by speed: horizontal input adds to yaw and vertical
 * input subtracts from pitch. Pitch is then clamped to min.x..max.x and yaw to min.y..max.y. With
 * speed 2 and delta (3, 1), pitch drops by 2 and yaw rises by 6.
 */
using UnityEngine;

public class RotateCam : MonoBehaviour {
	
	public Vector2 min;
	public Vector2 max;
	
	public float speed = 1;
	
	
	public void Rotate (Vector3 delta) {
		Vector3 angle = transform.localEulerAngles;
		delta *= speed;
		angle.x -= delta.y;
		angle.y += delta.x ;
		angle.x = soltaLix.Math.MathAngle.ClampAngle(angle.x, min.x, max.x);
		angle.y = soltaLix.Math.MathAngle.ClampAngle(angle.y, min.y, max.y);
		transform.localEulerAngles = angle;
	}
}
