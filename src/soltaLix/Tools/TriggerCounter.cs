/*
 * Adds one to count on each trigger enter and subtracts one on each exit.
 */
using UnityEngine;

namespace soltaLix.Tools {
	
	public class TriggerCounter : MonoBehaviour {
		
		public int count = 0;
		
		void OnTriggerEnter (Collider other) {
			count ++;
		}
		
		void OnTriggerExit (Collider other) {
			count --;
		}
	}
}
