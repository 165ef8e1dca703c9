/*
 * Each physics step, passes the difference in compression between the first two wheels, times
 * power, to them as opposite forces. Compressions 0.3 and 0.1 give +4000 to wheel 0 and -4000 to
 * wheel 1.
 */
using UnityEngine;

namespace soltaLix.Vehicle {
	public class AntiRollBar : MonoBehaviour {
		public Wheel[] wheels;
		public float power = 20000.0f;

		float curForce;

		void FixedUpdate() {
			AntiRoll();
		}

		void AntiRoll() {
			curForce = (wheels[0].compression - wheels[1].compression) * power;
			wheels[0].AxisPress( curForce);
			wheels[1].AxisPress(-curForce);

			Debug.DrawRay(transform.position, -transform.right * curForce * 0.0005f, Color.cyan);
		}
	}
}
