/*
 * Wraps a WheelCollider: SteerAngle, MotorTorque and BrakeTorque scale their inputs before passing
 * them on, and each physics step derives speed from rpm and a 0..1 compression from the ground
 * hit, spinning the mesh and lowering the visual pivot. Awake caches the collider, a WheelFriction
 * and the child chain of pivot then mesh. WheelFriction reads wheelCollider, wheelHit and
 * compression.
 */
using UnityEngine;

namespace soltaLix.Vehicle {
    public class Wheel : MonoBehaviour {

        //=================
        [Header("Objects")]
        [HideInInspector] public WheelCollider wheelCollider;
        [HideInInspector] public WheelFriction friction;
        Transform pivot, wheelMesh;

        [Header("Outputs")]
        public float speed;
        public float speedRatio;
        public float compression, relaxation;
        [HideInInspector] public WheelHit wheelHit;

        [Header("Inputs")]
        public float steerMultiplier = 1, torqueMultiplier = 1, brakeMultiplier = 1, maxSpeed = Mathf.Infinity;

        [Header("Corrections")]
        float torqueCorrection, steerCorrection, radiusCorrection;

        //=================
        void Awake() {
            wheelCollider = GetComponent<WheelCollider>();
            friction = GetComponent<WheelFriction>();
            pivot = transform.GetChild(0);
            wheelMesh = pivot.GetChild(0);

            wheelCollider.wheelDampingRate = wheelCollider.wheelDampingRate;
            // Torque scales with radius over mass: radius 0.4 and mass 20 give a factor of 2.
            torqueCorrection = wheelCollider.radius / wheelCollider.mass * 100;
            // The sign follows the wheel's local x side: x -0.8 gives -0.16 and x 0.8 gives 0.16.
            steerCorrection = (transform.localPosition.x + wheelCollider.center.x) * 0.2f;
            radiusCorrection = wheelCollider.radius * 0.377f;
        }

        //=================
        void FixedUpdate() {
            Speed();
            Compression();
        }

        //=================
        void Update() { DebugRay(); }

        //=================
        public void SteerAngle(float val) {
            // Abs(val) times the side factor widens one side and narrows the other: 30 degrees
            // becomes 25.2 at -0.16 and 34.8 at 0.16.
            wheelCollider.steerAngle = steerMultiplier * (val + Mathf.Abs(val) * steerCorrection);
            pivot.localEulerAngles = Vector3.up * wheelCollider.steerAngle;
        }

        //=================
        public void MotorTorque(float val) {
            speedRatio = Mathf.Clamp01(speed / maxSpeed);
            // Torque falls linearly to zero at maxSpeed: maxSpeed 100 and speed 25 leave 75%; a
            // negative speed clamps to ratio 0 and gets full torque.
            wheelCollider.motorTorque = torqueMultiplier * val * torqueCorrection * (1 - speedRatio);
        }

        //=================
        public void BrakeTorque(float val) { wheelCollider.brakeTorque = brakeMultiplier * val * wheelCollider.radius; }

        //=================
        public void Speed() {
            speed = radiusCorrection * wheelCollider.rpm;
            wheelMesh.Rotate(Vector3.right * wheelCollider.rpm * 6 * Time.deltaTime);
        }

        //=================
        void Compression() {
            if (wheelCollider.GetGroundHit(out wheelHit)) {
                // Places the contact within the suspension travel, from 0 fully extended to 1
                // fully compressed: suspension 0.3, radius 0.4 and a hit at local y -0.55 give
                // 0.5.
                compression = 1 + (wheelCollider.transform.InverseTransformPoint(wheelHit.point).y + wheelCollider.radius) / wheelCollider.suspensionDistance;
            } else { compression = 0; }
            relaxation = 1 - compression;

            pivot.localPosition = Vector3.down * wheelCollider.suspensionDistance * relaxation;
        }

        //=================
        public void AxisPress(float val) {
            wheelCollider.attachedRigidbody.AddForceAtPosition(wheelCollider.transform.up * val, wheelCollider.transform.position);
        }

        //=================
        void Visual() {
            Vector3 pos; Quaternion rot;
            wheelCollider.GetWorldPose(out pos, out rot);
            this.pivot.rotation = rot; this.pivot.position = pos;
        }

        //=================
        void DebugRay() { Debug.DrawRay(transform.position, transform.up * compression, Color.red); }

        //=================
    }

}
