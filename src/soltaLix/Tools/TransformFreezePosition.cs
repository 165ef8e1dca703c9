/*
 * Pins chosen world position axes to target values, where freezeAxis entries 0, 1 and 2 select x,
 * y and z and the other axes stay where they are. onUpdate and onFixedUpdate choose which loops
 * reapply the freeze.
 */
using UnityEngine;

namespace soltaLix.Tools {
	public class TransformFreezePosition : MonoBehaviour {
		
		public bool[] freezeAxis = new bool[3];
		public Vector3 target;
		public bool onUpdate;
		public bool onFixedUpdate;
		
		Vector3 temp;

		
		void Update () {
			if (onUpdate) Freeze();
		}
		
		void FixedUpdate () {
			if (onFixedUpdate) Freeze();
		}
		
		void Freeze () {
			temp = transform.position;
			if (freezeAxis[0]) temp.x = target.x;
			if (freezeAxis[1]) temp.y = target.y;
			if (freezeAxis[2]) temp.z = target.z;
			transform.position = temp;
		}		
	}
}
