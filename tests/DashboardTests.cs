/*
 * Tests that PanelSpeed and PanelRPM drive their TweenBase from the player's car, and that
 * VehicleHud turns values into needle angles, texts and icon states. Angle measures in degrees how
 * far a transform's local rotation is from a given z rotation, so a value near zero means the
 * needle points there. Gauge builds an AnalogPivot that maps 0..range onto 120..-120 degrees, and
 * Icons builds a numbered row of objects.
 */
using Example;
using soltaLix.Tween;
using soltaLix.xInput;
using soltaLix.xProject;
using soltaLix.xProject.Panel;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The dashboard: the speed and RPM panels of the player's car, and the vehicle HUD with its gauges and icons.</summary>
    public class DashboardTests : World
    {
        /// <summary>
        /// The result is the angle in degrees between the two rotations, and the asserts compare it
        /// with a small tolerance.
        /// </summary>
        static float Angle(Transform t, float z) { return Quaternion.Angle(t.localRotation, Quaternion.Euler(0, 0, z)); }

        [Fact]
        public void PanelsDriveTheirTweensFromTheCar()
        {
            PlayScene scene = PlayScene.Build();
            Host.Frame();
            scene.SpawnCar();
            PanelSpeed speed = Make<PanelSpeed>();
            // With needle angles from 120 to -120, 160 is half of 320 and so lands at 0 degrees,
            // as the assert below checks.
            speed.valueMax = 320;
            speed.tween = speed.gameObject.AddComponent<TweenBase>();   // a needle: its own rotation
            speed.tween.rotationFrom = new Vector3(0, 0, 120);
            speed.tween.rotationTo = new Vector3(0, 0, -120);
            PanelRPM rpm = Make<PanelRPM>();
            // With 1000..9000, the expected 7000 rpm is (7000 - 1000) / 8000 = 0.75 of the range,
            // which is the bar scale the test asserts.
            rpm.valueMin = 1000;
            rpm.valueMax = 9000;
            rpm.tween = rpm.gameObject.AddComponent<TweenBase>();   // a bar: another object's scale
            rpm.tween.target = new GameObject("Bar").transform;
            // Rotation is off for the bar, so its target must keep the identity rotation.
            rpm.tween.useRotation = false;
            rpm.tween.useScale = true;
            rpm.tween.scaleFrom = new Vector3(0, 1, 1);

            Input.SetAxis("Vertical", 1);
            MnInputTouch.Set("Gear", 1);
            Host.Frame();
            // 160 / 3.6 is about 44.4 m/s, which is 160 km/h.
            MnAvatar.ins.controller.GetComponent<Rigidbody>().velocity = Vector3.forward * 160 / 3.6f;   // top speed: 7000 rpm
            Host.Run(1);

            Assert.True(Angle(speed.transform, 0) < 0.1f);   // 160 of 320
            // Three decimal places of tolerance.
            Assert.Equal(0.75f, rpm.tween.target.localScale.x, 3);   // 7000 in 1000..9000
            Assert.Equal(Quaternion.identity, rpm.tween.target.localRotation);
        }

        static AnalogPivot Gauge(string name, float range)
        {
            AnalogPivot gauge = new GameObject(name).AddComponent<AnalogPivot>();
            gauge.valueRange = new Vector2(0, range);
            // Value 0 sits at 120 degrees and full range at -120, so on a 240 gauge a speed of 60
            // gives 120 - 240 * 60 / 240 = 60 degrees.
            gauge.angleRange = new Vector2(120, -120);
            gauge.pivot = new GameObject(name + "Needle").transform;
            gauge.valueText = new GameObject(name + "Text").AddComponent<Text>();
            return gauge;
        }

        static GameObject[] Icons(string name, int count)
        {
            GameObject[] icons = new GameObject[count];
            for (int i = 0; i < count; i++) icons[i] = new GameObject(name + i);
            return icons;
        }

        [Fact]
        public void HudShowsGaugesGearAndIcons()
        {
            GameObject go = new GameObject("Hud");
            // The object stays inactive until every field is set, so the hud's own setup on
            // activation sees them all.
            go.SetActive(false);
            VehicleHud hud = go.AddComponent<VehicleHud>();
            hud.AnalogSpeedPivot = Gauge("Speed", 240);
            hud.AnalogRpmPivot = Gauge("Rpm", 8000);
            hud.AnalogFuelPivot = Gauge("Fuel", 1);
            hud.gearText = new GameObject("Gear").AddComponent<Text>();
            hud.iconSignals = Icons("Signal", 2);
            hud.iconLights = Icons("Light", 3);
            hud.iconFuel = new GameObject("FuelIcon");
            hud.iconBelt = new GameObject("Belt");
            hud.iconBelt.SetActive(false);
            go.SetActive(true);

            // On activation the hud shows speed 0, gear 0 and full fuel.
            Assert.Equal("0 0 1", hud.AnalogSpeedPivot.valueText.text + " " + hud.gearText.text + " " + hud.AnalogFuelPivot.valueText.text);
            Assert.True(Angle(hud.AnalogSpeedPivot.pivot, 120) < 0.01f);
            Assert.False(hud.iconFuel.activeSelf || hud.iconSignals[0].activeSelf || hud.iconSignals[1].activeSelf);
            // The belt icon was switched off above, so its being active means the hud turned it
            // on.
            Assert.True(hud.iconLights[0].activeSelf && hud.iconBelt.activeSelf);

            hud.SetSpeed(300);   // past full scale: the needle stops, the text does not
            // The text shows 1.5 times the 8000 range, which is 12000, while the needle stops at
            // -120.
            hud.SetRPMRatio(1.5f);
            hud.SetGear(3);
            hud.SetFuel(0.2f);
            hud.SetIconSignal(1, true);
            // Lighting icon 2 turns off icon 0, which was on before.
            hud.SetIconLight(2);
            Assert.Equal("300 12000 3", hud.AnalogSpeedPivot.valueText.text + " " + hud.AnalogRpmPivot.valueText.text + " " + hud.gearText.text);
            Assert.True(Angle(hud.AnalogSpeedPivot.pivot, -120) < 0.01f);
            Assert.True(Angle(hud.AnalogRpmPivot.pivot, -120) < 0.01f);
            Assert.True(hud.iconFuel.activeSelf && hud.iconSignals[1].activeSelf && hud.iconLights[2].activeSelf);
            Assert.False(hud.iconLights[0].activeSelf);

            hud.SetSpeed(60);
            hud.SetFuel(0.3f);   // the warning is for under 0.3
            // 60 of 240 is a quarter of the sweep, which gives 60 degrees.
            Assert.True(Angle(hud.AnalogSpeedPivot.pivot, 60) < 0.01f);
            Assert.False(hud.iconFuel.activeSelf);
        }
    }
}
