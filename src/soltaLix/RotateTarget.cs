/*
 * Rotates an object with decaying momentum held in lastDelta. Input from Rotate adds to it, and so
 * does autoSpeed on every frame while the object is neither selected nor focused. Each frame
 * lastDelta is added to targetEuler, which is clamped per axis, and the actual angles then ease
 * toward it. SetAngle jumps straight to a goal and sets focus, which stops auto rotation until
 * Selected(false) is called.
 */
using UnityEngine;

namespace soltaLix {
	
	public class RotateTarget : MonoBehaviour {
		public Vector2 min;
		public Vector2 max;
		public Vector3 autoSpeed;
		
		public float speed = 1;
		
		bool isSelected;
		bool isFocus;
		
		public bool autoRotate = true;
		
		Vector3 targetEuler;
		Vector3 lastDelta;
		
		
		void Start () {
			targetEuler = transform.localEulerAngles;
		}
		
		public void Selected (bool value) {
			isSelected = value;
			isFocus = value;
		}
		
		void Update () {
			// Example: with autoSpeed.y 1 and a 0.02 step, lastDelta settles at 1 / 0.04 = 25,
			// which turns the object 25 * 0.02 = 0.5 degrees per frame.
			lastDelta = Vector3.Lerp(lastDelta, Vector3.zero, MnTime.deltaTime*2);
			
			if (autoRotate) AutoRotate();
			
			RotateNormalized(lastDelta * MnTime.deltaTime);
		}
		
		
		void AutoRotate () {
			
			if (!isSelected && !isFocus) {
				lastDelta += autoSpeed;
			}
		}
		
		public void Rotate (Vector3 delta) {
			lastDelta += delta * speed;
		}
		
		void RotateNormalized (Vector3 delta) {
			targetEuler += delta;
			targetEuler.x = soltaLix.Math.MathAngle.ClampAngle(targetEuler.x, min.x, max.x);
			targetEuler.y = soltaLix.Math.MathAngle.ClampAngle(targetEuler.y, min.y, max.y);
			transform.localEulerAngles = soltaLix.Math.MathVector3.LerpAngle(transform.localEulerAngles, targetEuler, MnTime.deltaTime*2);
		}
		
		public void SetAngle (Vector3 angle) {
			isFocus = true;
			targetEuler = angle;
			lastDelta = Vector3.zero;
		}
	}
}
