/*
 * Freezes and resumes a Rigidbody on "PauseRigidbody" messages whose layer string matches its own
 * layer field. Pausing saves velocity and angular velocity and then makes the body kinematic.
 * Resuming clears kinematic first, so the restored values land on a simulated body. The listener
 * is added in Awake and removed in OnDestroy.
 */
using UnityEngine;

namespace soltaLix.xPhysics {
	public class PauseRigidbody : MonoBehaviour {
		
		public string layer;
		
		
		Rigidbody rigid;
		
		bool isPaused;
		
		Vector3 vel;
		Vector3 angVel;
		
		
		void Awake () {
			rigid = GetComponent<Rigidbody>(); 
			
			Messenger<string, bool>.AddListener("PauseRigidbody", Listener);
		}
		
		void Listener (string _layer, bool pause) {
			if (_layer != layer) {
				return;
			}
			
			isPaused = pause;
			
			if (isPaused) {
				vel = rigid.velocity;
				angVel = rigid.angularVelocity;
				rigid.isKinematic = true;
			}
			else {
				rigid.isKinematic = false;
				rigid.velocity = vel;
				rigid.angularVelocity = angVel;
			}
		}
		
		void OnDestroy () {
			Messenger<string, bool>.RemoveListener("PauseRigidbody", Listener);
		}
	}
}
