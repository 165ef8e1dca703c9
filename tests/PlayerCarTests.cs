/*
 * Drives a spawned player car through input, a wall collision, the light and signal buttons and a
 * timed run, and checks what reaches the car controller and the mission counters. Every test first
 * calls Spawn, which builds the play scene, spawns the car across frames and keeps the avatar's
 * controller in the car field. The UI buttons are made or wired by hand and clicked through
 * pointer events.
 */
using Example;
using soltaLix;
using soltaLix.xInput;
using soltaLix.xProject;
using soltaLix.xProject.Button;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    /// <summary>The player's car of the play scene: its input, crashes, light and signal buttons, and mission counters.</summary>
    public class PlayerCarTests : World
    {
        RCC_CarControllerV3 car;

        /// <summary>
        /// Builds the scene, lets a frame pass, spawns the car and lets another frame pass, and
        /// only then reads MnAvatar.ins for its controller.
        /// </summary>
        void Spawn()
        {
            PlayScene scene = PlayScene.Build();
            Host.Frame();
            scene.SpawnCar();
            Host.Frame();
            car = MnAvatar.ins.controller;
        }

        /// <summary>
        /// The click goes through the UI Button's OnPointerClick, so its onClick listeners run as
        /// they would for a real tap.
        /// </summary>
        static void Click(Component button) { button.GetComponent<UnityEngine.UI.Button>().OnPointerClick(new PointerEventData(EventSystem.current)); }

        /// <summary>
        /// Gear 1 routes the vertical axis to gas, gear -1 routes it to brake, and gear 0 routes it
        /// to neither.
        /// </summary>
        [Theory]
        [InlineData(1, 1, 0)]
        [InlineData(-1, 0, 1)]
        [InlineData(0, 0, 0)]
        public void AvatarSmoothsInputAndGearPicksGasOrBrake(float gear, float gas, float brake)
        {
            Spawn();
            MnAvatar avatar = MnAvatar.ins;
            Input.SetAxis("Horizontal", 1);
            Input.SetAxis("Vertical", 1);
            Input.SetAxis("Jump", 1);
            MnInputTouch.Set("Gear", gear);
            // Waits, for at most 1, until smoothing has moved the steering off zero, then samples
            // it.
            Host.RunUntil(() => avatar.horizontal > 0, 1);
            float first = avatar.horizontal;
            Host.Frame();
            // Each frame closes a fifth of the gap to the target 1. If first is 0.2, the gap is
            // 0.8; after one frame it is 0.64 and horizontal reads 0.36.
            Assert.Equal(0.8f * (1 - first), 1 - avatar.horizontal, 4);   // 20% of the way each step
            Assert.Equal(avatar.horizontal, car.steerInput);
            Assert.Equal(avatar.jump, car.handbrakeInput);
            Assert.Equal(gas * avatar.vertical, car.gasInput);
            Assert.Equal(brake * avatar.vertical, car.brakeInput);
            Host.Run(1);
            // After a further run the vertical input has all but reached 1, to three decimals.
            Assert.Equal(1, avatar.vertical, 3);
        }

        [Fact]
        public void EachCrashIsBroadcastAndCounted()
        {
            Spawn();
            int heard = 0;
            Messenger.AddListener("OnCrash", () => heard++);
            // A wall 10 wide, 3 high and 1 thick stands 8 along the world forward axis from the
            // car, in its path as it drives in gear 1.
            BoxCollider wall = new GameObject("Wall").AddComponent<BoxCollider>();
            wall.size = new Vector3(10, 3, 1);
            wall.transform.position = car.transform.position + Vector3.forward * 8;
            Input.SetAxis("Vertical", 1);
            MnInputTouch.Set("Gear", 1);
            Assert.True(Host.RunUntil(() => heard > 0, 5));
            // The extra run checks that staying against the wall raises no second crash: both the
            // broadcast count and MnProject.ins.crash must stay at 1.
            Host.Run(1);
            Assert.Equal(1, heard);
            Assert.Equal(1, MnProject.ins.crash);
        }

        [Fact]
        public void LightButtonCyclesOffLowHigh()
        {
            Spawn();
            ButtonLight light = Make<ButtonLight>();
            string seen = "";
            // seen collects each onChange value; its leading 0 comes before the first click.
            light.onChange.AddListener(v => seen += v);
            Host.Frame();
            string beams = "";
            for (int i = 0; i < 3; i++)
            {
                light.OnPointerClick(new PointerEventData(EventSystem.current));
                beams += (car.lowBeamHeadLightsOn ? "L" : "-") + (car.highBeamHeadLightsOn ? "H" : "-") + " ";
            }
            Assert.Equal("0120", seen);
            // Three clicks step through low beam on, then high beam alone, then both off.
            Assert.Equal("L- -H -- ", beams);
        }

        /// <summary>
        /// Builds the button on an inactive object so valueButton and refObject are set before it
        /// activates. Going by the states asserted below, -1 is left, 1 is right and 2 is all.
        /// </summary>
        ButtonSignal Signal(int value)
        {
            GameObject go = new GameObject("Signal" + value);
            go.SetActive(false);
            ButtonSignal signal = go.AddComponent<ButtonSignal>();
            signal.valueButton = value;
            signal.refObject = new GameObject("Blink" + value);
            go.AddComponent<UnityEngine.UI.Button>().onClick.AddPersistentListener((UnityAction)signal.OnClick);
            go.SetActive(true);
            return signal;
        }

        [Fact]
        public void SignalButtonsSetIndicatorsAndBlink()
        {
            Spawn();
            ButtonSignal left = Signal(-1), right = Signal(1), all = Signal(2);
            string states = "";
            // Clicking right a second time turns the indicators off, so the sequence reads Left,
            // Right, Off, All.
            foreach (ButtonSignal button in new[] { left, right, right, all })
            {
                Click(button);
                states += car.indicatorsOn + " ";
            }
            Assert.Equal("Left Right Off All ", states);
            // Only the button whose mode is active stays enabled.
            Assert.True(all.enabled && !left.enabled && !right.enabled);

            // For 60 frames the all button's blink object follows the car's indicator timer: it is
            // shown while the timer read before the frame is under 0.5. The left one stays hidden
            // throughout.
            for (int i = 0; i < 60; i++)
            {
                bool lit = car.indicatorTimer < 0.5f;
                Host.Frame();
                Assert.Equal(lit, all.refObject.activeSelf);
                Assert.False(left.refObject.activeSelf);
            }
        }

        [Fact]
        public void MissionAddsDistanceAndKeepsTopSpeed()
        {
            Spawn();
            Input.SetAxis("Vertical", 1);
            MnInputTouch.Set("Gear", 1);
            Host.Run(0.5f);
            // 160 / 3.6 turns 160 km/h into about 44.4 per second for the rigidbody velocity.
            car.GetComponent<Rigidbody>().velocity = car.transform.forward * 160 / 3.6f;   // the top speed, held by the gas
            Host.Frame();
            float before = MnProject.ins.distance;
            Host.Run(1);
            // At 160, one run of 1 adds 160 × 0.01 = 1.6.
            Assert.Equal(1.6f, MnProject.ins.distance - before, 2);   // speed × 0.01 per second
            // Gear -1 turns the vertical axis into braking; speedMax must still hold 160, to one
            // decimal.
            MnInputTouch.Set("Gear", -1);
            Host.Run(1);
            Assert.True(car.speed < 150);
            Assert.Equal(160, MnProject.ins.speedMax, 1);
        }
    }
}
