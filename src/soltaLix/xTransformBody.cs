/*
 * Estimates the target's velocity and acceleration by finite differences each physics step, in
 * world axes and in the target's local axes. Each comes as a raw value and as a smoothed copy that
 * eases toward it. Nothing updates while MnTime reports a pause.
 */
using UnityEngine;

namespace soltaLix
{
    public class xTransformBody : MonoBehaviour
    {
        public Transform target;

        [System.NonSerialized, Header("Raw")]
        public Vector3 velocity;
        [System.NonSerialized]
        public Vector3 acceleration;
        [System.NonSerialized]
        public Vector3 velocityLocal;
        [System.NonSerialized]
        public Vector3 accelerationLocal;

        [System.NonSerialized]
        public Vector3 velocitySmooth;
        [System.NonSerialized]
        public Vector3 accelerationSmooth;
        [System.NonSerialized]
        public Vector3 velocityLocalSmooth;
        [System.NonSerialized]
        public Vector3 accelerationLocalSmooth;

        [Header("Cache")]
        Vector3 position;
        Vector3 positionPrevious;
        Vector3 velocityPrevious;

        /// <summary>
        /// Smoothing rate per second: with 4 and a 0.02 step, each step closes 8% of the gap to the
        /// raw value, and a product above 1 clamps to an instant jump.
        /// </summary>
        [Header("Smooth")]
        public float valueLerp = 4;

        void OnEnable() { Reset(); }
        void Start() { Reset(); }

        void FixedUpdate()
        {
            // While paused, positionPrevious is not updated either, so movement during the pause
            // shows up in the first velocity after it.
            if (MnTime.isPaused)
            {
                return;
            }

            Velocity();
            // Acceleration must follow Velocity, since it compares this step's velocity against
            // the previous one.
            Acceleration();
        }

        void Velocity()
        {
            position = target.position;

            // Example: moving 0.1 units in a 0.02 step gives a velocity of 5 units per second.
            velocity = (position - positionPrevious) / MnTime.fixedDeltaTime;
            velocitySmooth = Vector3.Lerp(velocitySmooth, velocity, valueLerp * MnTime.fixedDeltaTime);

            positionPrevious = position;

            velocityLocal = target.InverseTransformDirection(velocity);
            velocityLocalSmooth = Vector3.Lerp(velocityLocalSmooth, velocityLocal, valueLerp * MnTime.fixedDeltaTime);
        }
        void Acceleration()
        {
            acceleration = (velocity - velocityPrevious) / MnTime.fixedDeltaTime;
            velocityPrevious = velocity;
            accelerationSmooth = Vector3.Lerp(accelerationSmooth, acceleration, valueLerp * MnTime.fixedDeltaTime);

            accelerationLocal = target.InverseTransformDirection(acceleration);
            accelerationLocalSmooth = Vector3.Lerp(accelerationLocalSmooth, accelerationLocal, valueLerp * MnTime.deltaTime);
        }

        void Reset()
        {
            // Setting the previous position to the current one makes the next velocity start from
            // zero rather than from a stale position.
            position = target.position;
            positionPrevious = target.position;
        }
    }
}
