/*
 * Calls Play on shiftSound's target whenever the Engine on this GameObject raises onGearChanged;
 * Awake subscribes, so that Engine must be present by then.
 */
using UnityEngine;

namespace soltaLix.Vehicle {
    public class GearEffects : MonoBehaviour {

        //=================
        public xAudioSource shiftSound;

        //=================
        void Awake() { Engine engine = GetComponent<Engine>(); engine.onGearChanged += OnGearChanged; }

        //=================
		void OnGearChanged() { shiftSound.target.Play(); }

        //=================
    }

}
