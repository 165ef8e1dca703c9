/*
 * Each physics step lays a skidmark at touchPoint and sets the emission rate of touchPoint's
 * particles from the sibling WheelFriction's slipPower.
 */
using UnityEngine;
using soltaLix.Math;

namespace soltaLix.Vehicle {
    public class WheelEffects : MonoBehaviour {

        //=================
        WheelFriction wheelFriction;

        public Transform touchPoint;
        ParticleSystem particles;

        /// <summary>
        /// Starts at -1; each AddSkidMark result is kept and passed back on the next call.
        /// </summary>
        int skidmarkIndex = -1;

        //=================
        void Awake() {
            wheelFriction = GetComponent<WheelFriction>();
            particles = touchPoint.GetComponent<ParticleSystem>();
        }

        //=================
        void FixedUpdate() {
            CheckSlip();
            AddSkidmarks();
            // Emission is MathFloat.Normalize01 over 0.3 to 0.6 applied to slipPower, times 100.
            particles.emissionRate = MathFloat.Normalize01(0.3f, 0.6f, wheelFriction.slipPower) * 100;
        }

        //=================
        void AddSkidmarks() { skidmarkIndex = Singleton<Skidmarks>.ins.AddSkidMark(touchPoint.position, touchPoint.up, wheelFriction.slipPower - 0.25f, skidmarkIndex); }

        //=================
        void OnSlip(bool value) {  }

        //=================
        void CheckSlip() {  }

        //=================
    }

}
