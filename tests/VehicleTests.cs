/*
 * Builds a full simulated car from components on flat ground and runs it in 0.02 s physics steps,
 * which the expected numbers assume. The tests cover engine start, shifting, stalling and burning,
 * sound pitch, steering, torque and braking, slip effects, anti-roll, aero force and the
 * stationary event. Car assembles the prefab and stores the body, engine and wheels in fields.
 * Each test then sets inputs such as vertical, horizontal and jump on the engine and advances time
 * with Host.Run or Host.Frame.
 */
using soltaLix;
using soltaLix.OnEvent;
using soltaLix.Vehicle;
using soltaLix.xPhysics;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The car of the vehicle simulation (soltaLix.Vehicle), built as its prefab holds it, on a flat ground.</summary>
    public class VehicleTests : World
    {
        /// <summary>
        /// Set by Car for the car it spawns; each test calls Car before reading these.
        /// </summary>
        Rigidbody body;
        Engine engine;
        Wheel[] wheels;

        /// <summary>
        /// The prefab: body, engine and its sounds, anti-roll bar, aero, center of mass and transform
        /// body on the root; under "Wheels" (tyre sound) four wheel colliders, each with its steering
        /// pivot, the wheel below that, and a touch point with the smoke. Gears: neutral, reverse,
        /// then 25, 50 and 100 km/h.
        /// </summary>
        GameObject Car(int gear = 0, float kmh = 0, bool running = false, bool autoGear = true)
        {
            // A 1 m thick box centred at y -0.5 has its top face at y 0.
            Ground(new Vector3(0, -0.5f, 0), 2000);
            Make<Skidmarks>();
            GameObject prefab = Host.Prefab("SimCar");
            using (Host.Building())
            {
                Rigidbody rb = prefab.AddComponent<Rigidbody>();
                rb.mass = 1000;
                BoxCollider box = prefab.AddComponent<BoxCollider>();
                box.center = new Vector3(0, 0.5f, 0);
                box.size = new Vector3(1.8f, 0.5f, 4);
                prefab.AddComponent<xRigidBody>().target = rb;
                prefab.AddComponent<xTransformBody>().target = prefab.transform;
                prefab.AddComponent<AeroDynamic>();
                Engine e = prefab.AddComponent<Engine>();
                e.curGear = gear;
                e.isRunning = running;
                e.autoGear = autoGear;
                // A flat curve gives full torque at every engine speed.
                e.torqueRatio = AnimationCurve.Linear(0, 1, 1, 1);
                e.maxMotorTorque = 300;
                e.maxBrakeTorque = 1000;
                // Gear(speed ratio, torque ratio). The tests read maxSpeed as ratio × 250 km/h:
                // neutral gives 250, the 0.1 gears 25, then 50 and 100. The torque ratios are 0
                // for neutral, -1 for reverse, then 1, 0.8 and 0.6.
                e.gear = new[] { Gear(1, 0), Gear(0.1f, -1), Gear(0.1f, 1), Gear(0.2f, 0.8f), Gear(0.4f, 0.6f) };
                EngineEffects effects = prefab.AddComponent<EngineEffects>();
                effects.engineSound = Sound(prefab, "EngineSound");
                effects.engineSound.pitchMin = 0.5f;
                effects.engineSound.pitchMax = 2;
                effects.startSound = Sound(prefab, "StartSound");
                effects.killSound = Sound(prefab, "KillSound");
                prefab.AddComponent<GearEffects>().shiftSound = Sound(prefab, "ShiftSound");
                Child(prefab, "CenterOfMass", new Vector3(0, 0.2f, 0)).AddComponent<CenterOfMass>();
                GameObject all = Child(prefab, "Wheels", Vector3.zero);
                all.AddComponent<WheelsEffectsParent>().audioSource = Sound(all, "TyreSound");
                for (int i = 0; i < 4; i++)
                {
                    // Even indices sit on the left (x -0.8) and indices 0 and 1 at the front (z
                    // 1.3), so wheels 0 and 1 steer and 2 and 3 do not.
                    GameObject go = Child(all, "Wheel" + i, new Vector3(i % 2 == 0 ? -0.8f : 0.8f, 0, i < 2 ? 1.3f : -1.3f));
                    go.AddComponent<WheelCollider>().radius = 0.35f;
                    go.AddComponent<Wheel>().steerMultiplier = i < 2 ? 1 : 0;
                    WheelFriction friction = go.AddComponent<WheelFriction>();
                    friction.isDynamic = true;
                    friction.share = new Vector2(0.2f, 0.2f);
                    Child(Child(go, "Pivot", Vector3.zero), "Mesh", Vector3.zero);
                    GameObject touch = Child(go, "TouchPoint", new Vector3(0, -0.5f, 0));
                    touch.AddComponent<ParticleSystem>();
                    go.AddComponent<WheelEffects>().touchPoint = touch.transform;
                }
                // The range takes the first two wheels in hierarchy order, the front pair.
                prefab.AddComponent<AntiRollBar>().wheels = all.GetComponentsInChildren<Wheel>(true)[..2];
            }
            GameObject car = Object.Instantiate(prefab, new Vector3(0, 0.5f, 0), Quaternion.identity);
            body = car.GetComponent<Rigidbody>();
            // Converts km/h to m/s: 36 km/h gives 10 m/s forward.
            body.velocity = Vector3.forward * kmh / 3.6f;
            engine = car.GetComponent<Engine>();
            wheels = car.GetComponentsInChildren<Wheel>();
            return car;
        }

        /// <summary>
        /// The box is 1 m tall, so its top lies 0.5 above position.
        /// </summary>
        static void Ground(Vector3 position, float size)
        {
            BoxCollider ground = new GameObject("Ground").AddComponent<BoxCollider>();
            ground.size = new Vector3(size, 1, size);
            ground.transform.position = position;
        }

        static GearInfo Gear(float speed, float torque) { return new GearInfo { speedRatio = speed, torqueRatio = torque }; }

        static GameObject Child(GameObject parent, string name, Vector3 position)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(parent.transform, false);
            go.transform.localPosition = position;
            return go;
        }

        static xAudioSource Sound(GameObject parent, string name)
        {
            GameObject go = Child(parent, name, Vector3.zero);
            xAudioSource sound = go.AddComponent<xAudioSource>();
            sound.target = go.AddComponent<AudioSource>();
            sound.target.clip = AudioClip.Create(name, 44100 * 3, 1, 44100, false);
            return sound;
        }

        static AudioSource Audio(string name) { return GameObject.Find(name).GetComponent<AudioSource>(); }

        [Fact]
        public void EngineStartsShiftsAndDrives()
        {
            Car();
            string events = "";
            engine.onRunningChanged += () => events += "R";
            engine.onGearChanged += () => events += "G";
            Host.Frame();

            // The start sound plays at once; the running and gear events follow within 1.1 s.
            engine.SetRunning(true);
            Assert.True(Audio("StartSound").isPlaying);
            Host.Run(1.1f);
            Assert.Equal("RG", events);
            Assert.True(GameObject.Find("EngineSound").activeSelf);

            engine.ManuelGear(2);
            engine.vertical = 1;
            // A shift takes between 0.4 and 0.6 s. Midway vertical reads 0 and maxSpeed still
            // reads neutral's 250; afterwards it reads 25, and a third event and the shift sound
            // follow.
            Host.Run(0.4f);
            Assert.Equal(0, engine.vertical);
            Assert.Equal(250, wheels[0].maxSpeed);
            Host.Run(0.2f);
            Assert.Equal(25, wheels[0].maxSpeed, 3);
            Assert.Equal("RGG", events);
            Assert.True(Audio("ShiftSound").isPlaying);

            float rpm = 0;
            // Throttle is held every step until the automatic shift to gear 3. The rpm sampled
            // just before it must exceed 0.8, with the car over 6 m/s, about 22 of the gear's 25
            // km/h.
            Assert.True(Host.RunUntil(() => { engine.vertical = 1; rpm = engine.motorRPM; return engine.curGear == 3; }, 10));
            Assert.True(rpm > 0.8f && body.velocity.z > 6);
            Host.Run(0.6f);
            Assert.Equal(50, wheels[0].maxSpeed, 3);
        }

        [Theory]
        [InlineData(3, 0, 0, 2)]     // under 0.2 of RPM: one gear down
        [InlineData(2, 0, 0, 2)]     // never below the first forward gear
        [InlineData(4, 95, 1, 4)]    // over 0.8 in the top gear: stays
        [InlineData(1, 0, 1, 1)]     // reverse: no automatic shift
        [InlineData(0, 0, 0, 0)]     // neutral: no automatic shift
        public void AutoGearShiftsByRpm(int gear, float kmh, float vertical, int expected)
        {
            // Automatic shifting stays off while the RPM settles, so the starting gear is what the
            // settled RPM acts on.
            Car(gear, kmh, true, false);
            engine.vertical = vertical;
            Host.Run(1.5f);   // RPM settles first
            engine.autoGear = true;
            Host.Run(1.5f);
            Assert.Equal(expected, engine.curGear);
            Assert.True(engine.isRunning);
        }

        [Theory]
        [InlineData(0, -1, true, -0.05f)]   // pushing back in gear at rest: RPM under -0.05 stalls
        [InlineData(40, 0, true, 1.05f)]    // 40 km/h in the 25 km/h gear: RPM over 1.05
        [InlineData(0, -1, false, 0)]       // canKill off
        public void EngineStallsOutsideItsRpm(float kmh, float vertical, bool canKill, float limit)
        {
            Car(2, kmh, true, false);
            engine.canKill = canKill;
            // With canKill off, the engine must keep running and raise no events.
            bool runs = !canKill;
            string events = "";
            engine.onRunningChanged += () => events += "R" + engine.isRunning;
            float atKill = 0;
            engine.onKill += () => { events += "K"; atKill = engine.motorRPM; };
            engine.vertical = vertical;
            Host.Run(2);
            Assert.Equal(runs, engine.isRunning);
            Assert.Equal(runs ? "" : "RFalseK", events);
            Assert.Equal(!runs, Audio("KillSound").isPlaying);
            if (runs) return;
            // After a stall the wheels hold a brake torque of 350.
            Assert.Equal(350, wheels[0].wheelCollider.brakeTorque, 3);
            // The limit's sign makes the overshoot positive either way: for -0.05 the stall RPM
            // must lie between -0.07 and -0.05, for 1.05 between 1.05 and 1.07.
            Assert.InRange((atKill - limit) * Mathf.Sign(limit), 0, 0.02f);   // just past the limit
        }

        [Fact]
        public void SustainedHighRpmBurnsTheEngine()
        {
            Car(2, 35, true, false);   // RPM settles at 0.98: under the stall limit, over the heat limit
            bool burnt = false;
            engine.onBurn += () => burnt = true;
            Host.Run(2);
            // After 2 s heat is still under 0.9; within 10 more seconds it passes 0.9, onBurn
            // fires and the engine stops.
            Assert.True(engine.heat < 0.9f && engine.isRunning);
            Assert.True(Host.RunUntil(() => burnt, 10));
            Assert.False(engine.isRunning);
            Assert.True(engine.heat > 0.9f);
        }

        [Fact]
        public void EngineSoundWindsDownAfterStop()
        {
            Car(2, 0, true);
            EngineEffects effects = engine.GetComponent<EngineEffects>();
            Host.Run(0.5f);
            // Pitch maps RPM between pitchMin and pitchMax: 0.5 + (2 − 0.5) × RPM.
            Assert.Equal(0.5f + 1.5f * engine.motorRPM, Audio("EngineSound").pitch, 3);
            int changes = 0;
            engine.onRunningChanged += () => changes++;
            engine.SetRunning(false);
            engine.SetRunning(false);   // no change, no event
            Assert.Equal(1, changes);
            Host.Run(1);
            // A second after stopping, the effects still run with pitch below pitchMin; two
            // seconds later the component and the sound object are both off.
            Assert.True(effects.enabled && Audio("EngineSound").pitch < 0.5f);
            Host.Run(2);
            Assert.False(effects.enabled || effects.engineSound.gameObject.activeSelf);
        }

        [Fact]
        public void WheelsSteerWithSideCorrectionAndFollowTheGround()
        {
            Car();
            engine.horizontal = 0.5f;   // engine off: steering still works
            Host.Run(0.04f);
            // With steer input 0.5 the right front wheel turns 23.2° and the left 16.8° (rounded
            // to 0.1), the rear wheels stay at 0, and the pivot under wheel 0 carries the same
            // angle.
            Assert.Equal(new[] { 16.8f, 23.2f, 0, 0 }, System.Array.ConvertAll(wheels, w => Mathf.Round(w.wheelCollider.steerAngle * 10) / 10));
            Assert.Equal(16.8f, wheels[0].transform.GetChild(0).localEulerAngles.y, 2);
            Assert.Equal(0.5f, wheels[0].compression, 3);
            // At rest wheel 0 reports half compression, and its pivot sits 0.15 below the collider
            // centre.
            Assert.Equal(-0.15f, wheels[0].transform.GetChild(0).localPosition.y, 3);
            engine.horizontal = -0.5f;   // the other way the left wheel turns more
            Host.Run(0.04f);
            Assert.Equal(-23.2f, wheels[0].wheelCollider.steerAngle, 3);
            Assert.Equal(-16.8f, wheels[1].wheelCollider.steerAngle, 3);
            body.velocity = Vector3.forward * 10;   // rolling: the tyres grip, so the path turns with the heading
            Host.Run(1);
            float yaw = Mathf.DeltaAngle(0, body.rotation.eulerAngles.y), path = Mathf.Atan2(body.velocity.x, body.velocity.z) * Mathf.Rad2Deg;
            // After a second at 10 m/s the car must have turned more than 30° left, with its
            // velocity within 7° of its heading.
            Assert.True(yaw < -30 && Mathf.Abs(path - yaw) < 7);
        }

        [Fact]
        public void WheelsFadeTorqueBrakeAndSpin()
        {
            Car(3, 30, true);   // 30 of the gear's 50 km/h
            engine.vertical = 1;
            Host.Run(0.04f);
            Wheel w = wheels[2];
            Assert.Equal(30, w.speed, 1);
            // Rear wheel 2 in gear 3 (50 km/h, torque ratio 0.8) fades torque with speed: 300 ×
            // 0.8 × 1.75 × (1 − 30 / 50) = 168 N·m.
            Assert.Equal(300 * 0.8f * 1.75f * (1 - w.speed / 50), w.wheelCollider.motorTorque, 0);
            Transform mesh = w.transform.GetChild(0).GetChild(0);
            float angle = mesh.localEulerAngles.x;
            Host.Frame();
            // The mesh turns by rpm × 360 / 60 = rpm × 6 degrees per second over one 0.02 s step,
            // wrapped into 0..360.
            Assert.Equal(Mathf.Repeat(angle + w.wheelCollider.rpm * 6 * 0.02f, 360), mesh.localEulerAngles.x, 1);

            engine.vertical = 0;
            engine.jump = 1;
            Host.Run(0.04f);
            float speed = body.velocity.z;
            Host.Frame();
            Assert.Equal(350, w.wheelCollider.brakeTorque, 3);
            // 350 N·m at radius 0.35 is 1000 N per wheel; four wheels on 1000 kg slow the car by 4
            // m/s², which is 0.08 m/s in one step.
            Assert.Equal(speed - 4 * 350 / 0.35f / 1000 * 0.02f, body.velocity.z, 4);
        }

        [Fact]
        public void SlidingWheelsSlipSmokeMarkAndSqueal()
        {
            Car();
            Vector3 push = new Vector3(Mathf.Sin(1.1f), 0, Mathf.Cos(1.1f)) * 6;   // held at a slip angle of 1.1 rad
            WheelFriction friction = wheels[0].GetComponent<WheelFriction>();
            WheelsEffectsParent parent = GameObject.Find("Wheels").GetComponent<WheelsEffectsParent>();
            // The condition never succeeds, so the push is restored at every step for the full 3
            // s.
            Host.RunUntil(() => { body.velocity = push; return false; }, 3);

            Assert.Equal(1.1f, friction.slipValue.x, 2);
            // slipPower is 1.1² × 0.5 = 0.605. The sideways Lerp clamps to 0.75, and the forward
            // one uses the share: 0.2 × 1.1 = 0.22 gives 0.89.
            Assert.Equal(1.21f * 0.5f, friction.slipPower, 3);
            Assert.Equal(Mathf.Lerp(1, 0.75f, 1.1f), wheels[0].wheelCollider.sidewaysFriction.extremumValue, 3);
            Assert.Equal(Mathf.Lerp(1, 0.5f, 0.2f * 1.1f), wheels[0].wheelCollider.forwardFriction.extremumValue, 2);
            Assert.Equal(100, wheels[0].GetComponentInChildren<ParticleSystem>().emissionRate, 1);
            Assert.Equal(friction.slipPower, parent.totalSlip, 2);
            // Lerp(-1.25, 1, 0.605) ≈ 0.111, so the squeal stays silent until total slip reaches
            // about 0.56.
            Assert.Equal(Mathf.Lerp(-1.25f, 1, parent.totalSlip), Audio("TyreSound").volume, 2);

            Skidmarks marks = Skidmarks.ins;
            Assert.True(marks.markCount > 100);
            Skidmarks.MarkSection last = marks.marks[marks.markIndex - 1];
            Assert.Equal(0.355f, last.intensity, 2);
            // The four wheels write sections in turn, so a wheel's previous section lies four
            // before its latest one.
            Assert.Equal(marks.markIndex - 5, last.lastIndex);   // the wheel's own last section
            Host.Run(1);   // let go: the sideways slide stops
            Assert.True(Mathf.Abs(body.velocity.x) < 0.01f);

            body.position += Vector3.up * 5;   // airborne: no ground, no slip
            Host.Run(2);
            Assert.Equal(Vector2.zero, friction.slipValue);
            Assert.True(friction.slipPower < 0.01f);
        }

        [Fact]
        public void AntiRollBarLiftsTheMoreCompressedSide()
        {
            Car();
            // This box spans x from -1000.5 to -0.5 with its top at y 0.1, so it lies only under
            // the left wheels at x -0.8.
            Ground(new Vector3(-500.5f, -0.4f, 0), 1000);   // 0.1 higher under the left wheels
            Host.Frame();
            Host.Frame();
            Assert.True(wheels[0].compression > wheels[1].compression);
            Assert.True(body.angularVelocity.z < 0);
            Assert.Equal(0, body.angularVelocity.x, 3);
        }

        [Theory]
        [InlineData(-10, false, 1)]
        [InlineData(-10, true, -1)]
        public void AeroForceFollowsForwardSpeed(float speed, bool isAbsolute, float sign)
        {
            GameObject car = Car();
            // Yawed 90°, the car faces world +x, so -10 along x is backward motion.
            car.transform.rotation = Quaternion.Euler(0, 90, 0);
            body.velocity = Vector3.right * speed;
            AeroDynamic aero = car.GetComponent<AeroDynamic>();
            aero.liftingForce = -10;
            aero.isAbsolute = isAbsolute;
            Host.Run(0.2f);
            Assert.Equal(speed * 3.77f, car.GetComponent<xRigidBody>().localVelocity.z, 3);
            // In relative mode the force follows the sign of forward speed, so liftingForce -10
            // lifts a backward car; in absolute mode it pushes the car down.
            Assert.Equal(sign * 377 / 1000f * 0.02f * 10, body.velocity.y, 4);   // 37.7 × 10 N for 10 steps
            Assert.Equal(new Vector3(0, 0.2f, 0), body.centerOfMass);
        }

        [Fact]
        public void TransformBodyMeasuresAndReportsStandingStill()
        {
            GameObject car = Car(0, 36);
            xTransformBody measure = car.GetComponent<xTransformBody>();
            OnRigidTransformStationary still = new GameObject("Still").AddComponent<OnRigidTransformStationary>();
            still.target = measure;
            still.magnitude = 0.1f;
            still.time = 0.5f;
            string events = "";
            still.eventBool.eventClass.AddListener(b => events += b ? "T" : "F");
            still.eventTrue.eventClass.AddListener(() => events += "t");
            still.eventFalse.eventClass.AddListener(() => events += "f");
            Host.Run(0.5f);
            Assert.Equal(10, measure.velocity.z, 2);

            body.velocity = Vector3.zero;
            Host.Run(0.5f);
            // Stillness must last 0.5 s below magnitude 0.1. Nothing has fired at 0.5 s; by 0.6 s
            // the bool event (T) and then the true event (t) fire, and moving again raises F and
            // f.
            Assert.Equal("", events);
            Host.Run(0.1f);
            Assert.Equal("Tt", events);
            body.velocity = Vector3.forward;
            Host.Run(0.04f);
            Assert.Equal("TtFf", events);

            MnTime.isPaused = true;   // paused: no measuring
            body.velocity = Vector3.forward * 5;
            Host.Run(0.2f);
            // While paused the measurement keeps its last value, 1 m/s, not the new 5.
            Assert.Equal(1, measure.velocity.z, 3);
        }
    }
}
