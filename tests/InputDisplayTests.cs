/*
 * Checks each family of axis display components against known input. Scene sets Horizontal to −1
 * and Vertical to 0.5. Display builds an object with an Image, plus a Slider where needed, and
 * adds the display type looked up by name in MnInput's assembly. Set then fills its public fields
 * by reflection. Each display turns the axis times its multiplier into one property, so Vertical
 * 0.5 gives height 100 at multiplier 200, 45° at 90 and position 5 at 10. The smoothed family
 * moves toward that target over frames, so it is checked both early and after settling.
 */
using System;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The displays of MnInput axes: UIVisionalize, the VisionalizeBase family and the smoothed Visionalize family.</summary>
    public class InputDisplayTests : World
    {
        /// <summary>The scene's MnInput with the hardware axes Horizontal -1 and Vertical 0.5.</summary>
        private static void Scene()
        {
            PlayScene.Build();
            Input.SetAxis("Horizontal", -1);
            Input.SetAxis("Vertical", 0.5f);
        }

        /// <summary>A display of type name (full name in the Game assembly) on an object with the UI parts it reads.</summary>
        private static Component Display(string name, float multiplier, string axisField = "axisName", string axis = "Vertical")
        {
            GameObject go = new GameObject(name);
            go.AddComponent<Image>();
            if (name.EndsWith("Slider")) go.AddComponent<Slider>();
            // GetType with throwOnError true makes a misspelt type name throw at once, instead of
            // returning null.
            Component display = go.AddComponent(typeof(soltaLix.MnInput).Assembly.GetType(name, true));
            Set(display, "multiplier", multiplier);
            // Joystick types read two axes, named by the field name plus X and Y; every other type
            // reads the single axis.
            if (name.EndsWith("Joystick"))
            {
                Set(display, axisField + "X", "Horizontal");
                Set(display, axisField + "Y", "Vertical");
            }
            else Set(display, axisField, axis);
            return display;
        }

        private static void Set(Component c, string field, object value)
        {
            // GetField(string) finds public fields only; a wrong name returns null, and SetValue
            // then throws a NullReferenceException.
            c.GetType().GetField(field).SetValue(c, value);
        }

        private static void AssertNear(Vector3 expected, Vector3 actual)
        {
            // Compares by distance with a 1e-3 tolerance, because products such as a normalized
            // vector times 10 are not exact in float.
            Assert.True((expected - actual).magnitude < 1e-3f, "expected " + expected + " got " + actual);
        }

        [Theory]
        [InlineData("soltaLix.UI.Visionalize.UIVisionalize")]
        [InlineData("soltaLix.UI.Visionalize.Visionalize")]
        public void DisplaysDriveFillHeightRotationScaleSliderTranslationAndJoystick(string family)
        {
            Scene();
            Component fill = Display(family + "Fill", 1), height = Display(family + "Height", 200), rotate = Display(family + "Rotate", 90);
            Component scale = Display(family + "Scale", 1), slider = Display(family + "Slider", 1), translate = Display(family + "Translate", 10);
            Component joystick = Display(family + "Joystick", 10);

            Host.Run(0.1f);

            Assert.Equal(0.5f, fill.GetComponent<Image>().fillAmount);
            Assert.Equal(100f, ((RectTransform)height.transform).sizeDelta.y);
            Assert.Equal(45f, rotate.transform.localEulerAngles.z, 3);
            // With multiplier 1 only y follows Vertical (0.5); x and z stay 1.
            AssertNear(new Vector3(1, 0.5f, 1), scale.transform.localScale);
            Assert.Equal(0.5f, slider.GetComponent<Slider>().value);
            Assert.Equal(5f, translate.transform.localPosition.y);
            // The joystick keeps the input's direction and takes the multiplier as its length:
            // (−1, 0.5) normalized is about (−0.894, 0.447), times 10 gives (−8.94, 4.47).
            AssertNear(new Vector2(-1, 0.5f).normalized * 10, joystick.transform.localPosition);
        }

        [Fact]
        public void SmoothedDisplaysEaseTowardTheirAxes()
        {
            Scene();
            // The smoothed family names its axis field nameAxis, so every Display call here passes
            // that name.
            const string family = "soltaLix.Visionalize.Visionalize";
            Component fill = Display(family + "Fill", 1, "nameAxis"), height = Display(family + "Height", 200, "nameAxis");
            Component rotate = Display(family + "Rotate", 90, "nameAxis"), slider = Display(family + "Slider", 1, "nameAxis");
            Component translate = Display(family + "Translate", 10, "nameAxis"), joystick = Display(family + "Joystick", 10, "nameAxis");
            Component scale = Display(family + "Scale", 1, "nameAxis"), unsmoothed = Display(family + "Joystick", 10, "nameAxis");
            // The expected scale (1, 2, 0.5) is vectorMax (2, 4, 1) times the axis value 0.5.
            Set(scale, "vectorMax", new Vector3(2, 4, 1));
            // With lerpSpeed 0 this joystick jumps straight to its target instead of easing, as
            // its full length of 10 after two frames shows.
            Set(unsmoothed, "lerpSpeed", 0f);

            Host.Frame();
            Host.Frame();   // the axes reach MnInput in the second physics step; 4 * 0.02 of the way
            // Both early values are the target times 0.08: fill 0.5 × 0.08 = 0.04, and the
            // joystick length 10 × 0.08 = 0.8.
            Assert.Equal(0.04f, fill.GetComponent<Image>().fillAmount, 5);
            AssertNear(new Vector2(-1, 0.5f).normalized * 0.8f, joystick.transform.localPosition);
            AssertNear(new Vector2(-1, 0.5f).normalized * 10, unsmoothed.transform.localPosition);

            // Five seconds lets every eased value settle within the tolerances asserted below.
            Host.Run(5);
            Assert.Equal(0.5f, fill.GetComponent<Image>().fillAmount, 4);
            Assert.Equal(100f, ((RectTransform)height.transform).sizeDelta.y, 2);
            Assert.Equal(45f, rotate.transform.localEulerAngles.z, 2);
            AssertNear(new Vector3(1, 2, 0.5f), scale.transform.localScale);
            Assert.Equal(0.5f, slider.GetComponent<Slider>().value, 4);
            Assert.Equal(5f, translate.transform.localPosition.y, 3);
            AssertNear(new Vector2(-1, 0.5f).normalized * 10, joystick.transform.localPosition);
        }

        [Theory]
        [InlineData("soltaLix.UI.Visionalize.UIVisionalizeTranslate", "axisName")]
        [InlineData("soltaLix.UI.Visionalize.VisionalizeTranslate", "axisName")]
        [InlineData("soltaLix.Visionalize.VisionalizeTranslate", "nameAxis")]
        public void AbsComesAfterTheMultiplier(string type, string axisField)
        {
            Scene();
            // Multiplier −2 times Vertical 0.5 gives −1, and isAbs turns that into 1. Taking the
            // absolute value of the axis first would give −1, so the result of 1 proves the order.
            Component display = Display(type, -2, axisField);
            Set(display, "isAbs", true);
            if (axisField == "nameAxis") Set(display, "lerpSpeed", 0f);   // unsmoothed

            Host.Run(0.1f);

            Assert.Equal(1f, display.transform.localPosition.y);
        }
    }
}
