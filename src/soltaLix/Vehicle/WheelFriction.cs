/*
 * Tracks how hard a wheel slips and, if isDynamic is set, softens its friction with that slip.
 * Start copies the collider's forward (y) and sideways (x) friction curves; each physics step
 * turns the Wheel's last ground hit into absolute slips and a smoothed slipPower weighted by
 * compression, then lowers each curve's extremumValue toward its asymptoteValue as slip grows.
 */
using UnityEngine;

namespace soltaLix.Vehicle {

    public class WheelFriction : MonoBehaviour {

        //=================
        Wheel wheel;
        WheelFrictionCurve curve;

        Vector2 extremumSlip;
        Vector2 extremumValue;
        Vector2 asymptoteSlip;
        Vector2 asymptoteValue;
        public bool isDynamic;
        public Vector2 share;

        public Vector2 slipValue;

        float smoothSlip;
        public float slipPower;

        //=================
        private void Start() { Init(); }

        //=================
        void Init() {
            wheel = GetComponent<Wheel>();
            GetValues();
        }

        //=================
        void GetValues() {
            // Runs from Start, after every Awake, so Wheel.Awake has already set wheelCollider.
            curve = wheel.wheelCollider.forwardFriction;
            extremumSlip.y = curve.extremumSlip;
            extremumValue.y = curve.extremumValue;
            asymptoteSlip.y = curve.asymptoteSlip;
            asymptoteValue.y = curve.asymptoteValue;

            curve = wheel.wheelCollider.sidewaysFriction;
            extremumSlip.x = curve.extremumSlip;
            extremumValue.x = curve.extremumValue;
            asymptoteSlip.x = curve.asymptoteSlip;
            asymptoteValue.x = curve.asymptoteValue;
        }

        //=================
        private void FixedUpdate() {
            NormalizedSlip();
            DynamicFriction();
        }

        //=================
        void NormalizedSlip() {
            if (wheel.compression > 0) {
                slipValue.y = Mathf.Abs(wheel.wheelHit.forwardSlip);
                slipValue.x = Mathf.Abs(wheel.wheelHit.sidewaysSlip);
            } else { slipValue = Vector2.zero; }

            // Eases toward the squared slip: going from 0 toward 0.25 with a 0.02 step gives t
            // 0.08 and a new value of 0.02.
            smoothSlip = Mathf.Lerp(smoothSlip, Vector2.SqrMagnitude(slipValue), MnTime.fixedDeltaTime * 4);
            slipPower = smoothSlip * wheel.compression;
        }

        //=================
        void DynamicFriction() {
            if (!isDynamic) { return; }
            curve = wheel.wheelCollider.forwardFriction;
            // Own slip plus share times the cross slip picks the blend; extremum 1, asymptote 0.5,
            // slips of 0.2 forward and 0.4 sideways with share.x 0.5 give t 0.4 and a result of
            // 0.8.
            curve.extremumValue = Mathf.Lerp(extremumValue.y, asymptoteValue.y, slipValue.y + share.x * slipValue.x);
            wheel.wheelCollider.forwardFriction = curve;

            curve = wheel.wheelCollider.sidewaysFriction;
            curve.extremumValue = Mathf.Lerp(extremumValue.x, asymptoteValue.x, slipValue.x + share.y * slipValue.y);
            wheel.wheelCollider.sidewaysFriction = curve;
        }

        //=================
    }

}
