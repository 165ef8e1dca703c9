/*
 * Averages slipPower over the WheelFriction components below it and sets the xAudioSource volume
 * from that average each physics step; the parent Engine's onRefreshWheels event calls
 * RefreshWheels, which collects those components, so it must fire before the first FixedUpdate.
 */
using UnityEngine;

namespace soltaLix.Vehicle {
    public class WheelsEffectsParent : MonoBehaviour {

        //=================
        WheelFriction[] wheelFrictions;
        public xAudioSource audioSource;

        public float totalSlip;
        public float smoothSlip;

        //=================
        void Awake() {
            Engine engine = GetComponentInParent<Engine>();
            engine.onRefreshWheels += RefreshWheels;
        }

        //=================
        void FixedUpdate() {
            TotalSlip();
            // Lerp clamps its t: an average of 0 gives -1.25, 0.5 gives -0.125, and 1 or more
            // gives 1.
            audioSource.Volume(Mathf.Lerp(-1.25f, 1, totalSlip));
        }

        //=================
        void TotalSlip() {
            totalSlip = 0;
            foreach (WheelFriction wheelFriction in wheelFrictions) {
                totalSlip += wheelFriction.slipPower;
            }
            totalSlip /= wheelFrictions.Length;
            smoothSlip = Mathf.Lerp(smoothSlip, totalSlip, MnTime.fixedDeltaTime * 10);
        }

        //=================
        public void RefreshWheels() { wheelFrictions = GetComponentsInChildren<WheelFriction>(); }

        //=================
        void OnDestroy() { }

        //=================
    }

}
