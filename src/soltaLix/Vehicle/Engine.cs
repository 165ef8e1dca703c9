/*
 * Drives a vehicle from the horizontal, vertical and jump inputs. Each physics step, a running
 * engine picks gears, pushes motor, brake and steering values to the child Wheels, derives an RPM
 * from wheel speed, and checks for stalling and overheating. A stopped engine only steers.
 * CurrentOutputs then smooths RPM and heat and prepares the values the next step sends. Gear index
 * 0 is neutral, 1 is reverse and 2 upward are forward gears.
 */
using UnityEngine;
using System;
using soltaLix.Msn;

namespace soltaLix.Vehicle {
	public class Engine : soltaLix.Multi.AvatarEngine {
		public AnimationCurve torqueRatio;
		[Header("Max MotorValues")]
		public float maxMotorSpeed = 250f;

		public float maxSteerAngle = 40f;
		public float maxBrakeTorque = 100f;
		public float maxMotorTorque = 100f;

		[Header("Gear MotorValues")]
		public bool isRunning;
		public bool autoGear = true;
		public bool canKill = true;
		public bool canBurn = true;

		public int curGear;
		public float heat;
		float gearMaxMotorSpeed;
		float gearMaxMotorTorque;
		public GearInfo[] gear;

		/// <summary>
		/// These start as empty lambdas, so they can be called with no subscribers and listeners
		/// can be added with +=.
		/// </summary>
		public System.Action onGearChanged = () => {};
		public System.Action onRunningChanged = () => {};
		public System.Action onKill = () => {};
		public System.Action onBurn = () => {};
		public System.Action onRefreshWheels = () => {};

		[Header("Current Outputs")]
		public float motorSpeed;
		public float motorRPM;
		float speedRatio;
		float rawRPM;
		float motorTorque;
		float brakeTorque;
		float steerAngle;

		xRigidBody rigid;
		Wheel[] wheels;
		float gearTime;

		void Awake () {
			rigid = GetComponent<xRigidBody>();
			if (!rigid) rigid = GetComponentInParent<xRigidBody>();
		}

		void Start () {
			RefreshWheels();
			GearValues();
		}

		void FixedUpdate () {
			if (isRunning) {
				AutoGear();
				Wheels();
				CheckKill();
				CheckBurn();
			} else {
				WheelsFree();
			}

			CurrentOutputs();
		}

		void CurrentOutputs() {
			// motorRPM trails rawRPM, and heat trails motorRPM four times more slowly. Only
			// sustained high RPM pushes heat past 0.9.
			motorRPM = Mathf.Lerp(motorRPM, rawRPM, MnTime.fixedDeltaTime * 2f);
			heat = Mathf.Lerp(heat, motorRPM, MnTime.fixedDeltaTime * 0.5f);
			// Steering narrows with forward speed: the factor is 1 when standing, 0.55 at 50 and
			// 0.1 at 100 or more. Lerp clamps the factor, so reversing keeps full steering.
			steerAngle = horizontal * maxSteerAngle * Mathf.Lerp(1f, 0.1f, rigid.localVelocity.z / 100f);
			brakeTorque = jump * maxBrakeTorque;

			if (isRunning) {
				// While stopped, motorTorque keeps its last value, but Wheels is not called, so it
				// is never applied.
				motorTorque = vertical * gearMaxMotorTorque * torqueRatio.Evaluate(motorRPM);
			}
		}

		public void Wheels() {
			float total		= 0f;
			float vSpeed 	= 0f;
			float vSpeedR 	= 0f;

			// Each wheel's speed and speed ratio are weighted by its torqueMultiplier, so driven
			// wheels count more in the averages.
			for (byte i=0; i<wheels.Length; i++) {
				total		+= wheels[i].torqueMultiplier;
				vSpeed 		+= wheels[i].speed * wheels[i].torqueMultiplier;
				vSpeedR 	+= wheels[i].speedRatio * wheels[i].torqueMultiplier;

				wheels[i].MotorTorque(motorTorque);
				wheels[i].BrakeTorque(brakeTorque);
				wheels[i].SteerAngle(steerAngle);
			}
				
			motorSpeed 	= vSpeed / total;
			speedRatio 	= motorSpeed / gearMaxMotorSpeed;
			// With speedRatio 0.5 and full throttle: 0.35 + 0.1 + 0.1 = 0.55. At speedRatio 1 and
			// full throttle it is exactly 1.
			rawRPM 		= speedRatio * 0.7f + vertical * speedRatio * 0.2f + vertical * 0.1f; //Real RPM

			if (curGear == 1) { //Reverse
				// In reverse, RPM follows the throttle input directly and ignores wheel speed.
				rawRPM = vertical;
			}
		}

		void WheelsFree() {
			for (byte i=0; i<wheels.Length; i++) {
				wheels[i].SteerAngle(steerAngle);
			}
		}

		void CheckKill () {
			if (!canKill) {
				return;
			}

			// RPM outside the -0.05 to 1.05 range stalls the engine.
			if (motorRPM < -0.05f) {
				Kill();
			} else if (motorRPM > 1.05f) {
				Kill();
			}
		}

		void CheckBurn () {
			if (!canBurn) {
				return;
			}

			if (heat > 0.9f) {
				Burn();
			}
		}

		void AutoGear () {
			// While a gear change is pending, throttle is forced to zero, and shift decisions
			// wait.
			if (gearTime > 0f) {
				gearTime -= MnTime.fixedDeltaTime;
				vertical = 0f;
				return;
			}

			if (!autoGear) {
				return;
			}

			if (curGear == 0) { //Neutral
				return;
			}

			if (curGear == 1) { //Reverse
				return;
			}

			//Normal Gear
			if (motorRPM > 0.8f) {
				if (curGear == gear.Length - 1) return;
				ManuelGear(curGear + 1);
			} else if (motorRPM < 0.2f) {
				if (curGear == 2) return;
				ManuelGear(curGear -1);
			}
		}

		public void ManuelGear (float val) {
			// The float is truncated to a gear index, so 2.7 selects gear 2. This lets a UI slider
			// call it.
			if (curGear != (int) val) {
				curGear = (int) val;
				gearTime = 0.5f;
				// The new ratios take effect only when OnGearChanged runs 0.5 s later. It resets
				// gearTime to 0.5, so throttle stays cut for about a second per shift.
				Invoke("OnGearChanged", 0.5f);
			}
		}

		void OnGearChanged () {
			GearValues(); //Immediately for Engine Sound
			gearTime = 0.5f;

			onGearChanged();
		}

		void GearValues () {
			// curGear must index into gear, and gear must have at least as many entries as the
			// highest gear used.
			gearMaxMotorSpeed = maxMotorSpeed * gear[curGear].speedRatio;
			gearMaxMotorTorque = maxMotorTorque * gear[curGear].torqueRatio;

			for (byte i=0; i<wheels.Length; i++) {
				// Each wheel's top speed follows the current gear.
				wheels[i].maxSpeed = gearMaxMotorSpeed;
			}
		}

		public void SetRunning (bool value) {
			if (isRunning == value) {
				return;
			}

			isRunning = value;
			// Zeroing rawRPM makes motorRPM ease toward 0 from wherever it was.
			rawRPM = 0f;

			for (byte i=0; i<wheels.Length; i++) {
				wheels[i].MotorTorque(0f);
				// Starting and stopping alike leave every wheel braked at full brake torque with
				// no motor torque.
				wheels[i].BrakeTorque(maxBrakeTorque);
			}

			onRunningChanged();

			// Throttle is blocked until OnGearChanged runs; that call then sets another 0.5 s.
			gearTime = 1f;
			Invoke("OnGearChanged", 0.5f);
		}

		public void Kill() {
			SetRunning(false);
			onKill();
		}

		public void Burn() {
			SetRunning(false);
			onBurn();
		}

		public void RefreshWheels() {
			// Start calls this before GearValues, which writes maxSpeed onto each wheel in this
			// array.
			wheels = GetComponentsInChildren<Wheel>();
			onRefreshWheels();
		}
	}
}
