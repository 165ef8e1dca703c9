/*
 * Checks UIBinding components driven by input axes. Binding creates each one inactive, so its axis
 * name, rule and depth flag are set before it wakes. Feed then plays one axis value per frame.
 * Depth bindings sharing an axis and a rule are kept in MnBinding.bindingList, where only the
 * newest is in front and receives input. The axis and button theories trace what each PressIf rule
 * forwards or raises frame by frame.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using soltaLix.UI.Binding;
using Xunit;

namespace Game.Tests
{
    /// <summary>UI bindings of input axes: the depth stack, axis forwarding and button events.</summary>
    public class BindingTests : World
    {
        private static T Binding<T>(string axis, PressIf pressIf, bool isDepth = false) where T : UIBinding
        {
            GameObject go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            T binding = go.AddComponent<T>();
            binding.axisName = axis;
            binding.pressIf = pressIf;
            binding.isDepth = isDepth;
            go.SetActive(true);
            return binding;
        }

        /// <summary>One frame per value of the axis.</summary>
        private static void Feed(string axisName, string values, Action beforeFrame)
        {
            foreach (string value in values.Split(' '))
            {
                beforeFrame?.Invoke();
                Input.SetAxis(axisName, float.Parse(value, CultureInfo.InvariantCulture));
                Host.Frame();
            }
        }

        [Fact]
        public void NewestDepthBindingOfAnAxisAndRuleIsInFrontAndHandsBackOnRemoval()
        {
            UIBindingAxis game = Binding<UIBindingAxis>("Horizontal", PressIf.Greater, true);
            UIBindingAxis other = Binding<UIBindingAxis>("Horizontal", PressIf.Smaller, true);
            UIBindingAxis plain = Binding<UIBindingAxis>("Horizontal", PressIf.Greater);
            UIBindingAxis menu = Binding<UIBindingAxis>("Horizontal", PressIf.Greater, true);
            // game and menu share axis and rule, so the newer menu covers game. other differs by
            // rule and plain is not a depth binding, so both stay in front.
            Assert.False(game.isFront);
            Assert.True(other.isFront && plain.isFront && menu.isFront);

            List<float> sent = new List<float>();
            game.onAxisUpdate.AddListener(sent.Add);
            Input.SetAxis("Horizontal", 1);
            Host.Frame();
            // A covered binding forwards nothing even while the axis reads 1.
            Assert.Empty(sent);   // covered

            menu.gameObject.SetActive(false);
            Assert.True(game.isFront);
            Assert.False(menu.isFront);
            // The list holds only depth bindings; the disabled menu has been removed from it.
            Assert.Equal(new UIBinding[] { game, other }, MnBinding.bindingList);
            Host.Frame();
            Assert.Equal(new[] { 1f }, sent);

            // A binding covered while pressed ends its press: the axis sends 0, the button releases.
            List<string> log = new List<string>();
            // The axis still reads 1, so this new front button is pressed on the next frame.
            UIBindingButton button = Binding<UIBindingButton>("Horizontal", PressIf.Greater, true);
            button.onPress.AddListener(() => log.Add("press"));
            button.onRelease.AddListener(() => log.Add("release"));
            Host.Frame();
            // Re-enabling menu makes it the newest again and covers both game and the button.
            menu.gameObject.SetActive(true);
            Host.Frame();
            Assert.Equal(new[] { 1f, 0f }, sent);
            Assert.Equal("press release", string.Join(" ", log));
        }

        [Theory]
        [InlineData(PressIf.Down, false, "0.5 -0.3 0 0", "0.5 -0.3 0 0")]
        [InlineData(PressIf.Greater, false, "-0.2 0.5 0.7 -0.5 -0.5", "0.5 0.7 -0.5 0")]
        [InlineData(PressIf.Smaller, true, "0.3 -0.4 0", "0.4 0 0")]
        public void AxisForwardsWhilePressedAndEndsWithZero(PressIf pressIf, bool isAbsolute, string axis, string expected)
        {
            UIBindingAxis binding = Binding<UIBindingAxis>("Horizontal", pressIf);
            binding.isAbsolute = isAbsolute;
            List<float> sent = new List<float>();
            binding.onAxisUpdate.AddListener(sent.Add);

            Feed("Horizontal", axis, null);

            Assert.Equal(expected, string.Join(" ", sent.Select(v => v.ToString(CultureInfo.InvariantCulture))));
        }

        [Theory]
        [InlineData(PressIf.Down, "1 1 0", "1:press 3:click 3:release")]
        [InlineData(PressIf.Greater, "-1 1 -1 0", "2:press 4:click 4:release")]
        [InlineData(PressIf.Smaller, "1 0 -1 0", "3:press 4:click 4:release")]
        public void ButtonRaisesPressClickAndReleaseFromAnAxis(PressIf pressIf, string axis, string expected)
        {
            UIBindingButton button = Binding<UIBindingButton>("Jump", pressIf);
            List<string> log = new List<string>();
            int frame = 0;
            button.onPress.AddListener(() => log.Add(frame + ":press"));
            button.onClick.AddListener(() => log.Add(frame + ":click"));
            button.onRelease.AddListener(() => log.Add(frame + ":release"));

            Feed("Jump", axis, () => frame++);

            Assert.Equal(expected, string.Join(" ", log));
        }
    }
}
