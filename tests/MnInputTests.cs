/*
 * Checks how MnInput merges its sources (hardware axes, touch values, microphone and gyro) into
 * one value per action key, read through KeyGetValue. The hardware axes reach MnInput through a
 * cache, so a change shows up one frame later. When two sources write one key, useMost chooses
 * between the last writer and the largest magnitude. Each test builds the play scene first so its
 * input objects exist.
 */
using Example;
using UnityEngine;
using soltaLix;
using soltaLix.xInput;
using Xunit;

namespace Game.Tests
{
    /// <summary>MnInput and its sources, as the play scene sets them up, and the input demo.</summary>
    public class MnInputTests : World
    {
        private static T Source<T>(string key) where T : Component
        {
            // The object stays inactive until the public "key" field is set by reflection, so the
            // component is enabled with its key in place. A type without such a field throws here.
            GameObject go = new GameObject(key);
            go.SetActive(false);
            T source = go.AddComponent<T>();
            typeof(T).GetField("key").SetValue(source, key);
            go.SetActive(true);
            return source;
        }

        [Fact]
        public void ListedAxisReachesMnInputThroughTheCacheOncePerStep()
        {
            PlayScene.Build();
            Input.SetAxis("Vertical", 1);
            Input.SetAxis("Gear", 1);

            // On the first frame the axis value lands only in the cache, and KeyGetValue returns
            // it from the second frame on. "Gear" stays 0 because it is not a listed axis.
            Host.Frame();
            Assert.Equal(0f, MnInput.KeyGetValue("Vertical"));
            Assert.Equal(1f, MnInput.ins.stringFloat.dictionary["Vertical"].cache_);
            Host.Frame();
            Assert.Equal(1f, MnInput.KeyGetValue("Vertical"));
            Assert.Equal(0f, MnInput.KeyGetValue("Gear"));

            Input.SetAxis("Vertical", 0);
            Host.Run(0.1f);
            Assert.Equal(0f, MnInput.KeyGetValue("Vertical"));
        }

        [Theory]
        [InlineData(false, 0.5f)]
        [InlineData(true, -0.8f)]
        public void TouchAndHardwareOnOneActionLastWriterOrLargestMagnitude(bool useMost, float expected)
        {
            PlayScene.Build();
            MnInput.ins.useMost = useMost;
            // Hardware writes −0.8 and touch writes 0.5 to "Horizontal". Without useMost, the
            // later writer, touch, wins with 0.5. With it, the larger magnitude, −0.8, wins.
            Input.SetAxis("Horizontal", -0.8f);
            MnInputTouch.Set("Horizontal", 0.5f);

            Host.Run(0.1f);

            Assert.Equal(expected, MnInput.KeyGetValue("Horizontal"));
        }

        [Fact]
        public void RestingHardwareAxisDoesNotReplaceATouchValue()
        {
            PlayScene.Build();
            Object.Destroy(MnInputUnity.ins.gameObject);
            // This frame lets the destroy finish before a new MnInputUnity listing only "Vertical"
            // is made.
            Host.Frame();
            Make<MnInputUnity>().array = new[] { "Vertical" };   // now after MnInputTouch in each step
            MnInputTouch.Set("Vertical", 0.5f);

            Host.Run(0.1f);

            // The hardware axis rests at 0, so it does not replace the touch value of 0.5 even
            // though it writes after touch.
            Assert.Equal(0.5f, MnInput.KeyGetValue("Vertical"));
        }

        [Fact]
        public void InputTouchPublishesOnEnableSetsAndAdds()
        {
            PlayScene.Build();
            GameObject go = new GameObject("Throttle");
            go.SetActive(false);
            InputTouch touch = go.AddComponent<InputTouch>();
            touch.key = "Gear";
            touch.valueCurrent = 0.25f;
            go.SetActive(true);
            Assert.Equal(0.25f, MnInputTouch.ins.stringFloat.dictionary["Gear"].value_);

            // Activation published the preset 0.25. Add then sums to 0.75, and Set(0) replaces the
            // value.
            touch.Add(0.5f);
            Host.Run(0.2f);
            Assert.Equal(0.75f, MnInput.KeyGetValue("Gear"));

            touch.Set(0);
            Host.Run(0.1f);
            Assert.Equal(0f, MnInput.KeyGetValue("Gear"));
        }

        [Fact]
        public void InputTouchSmoothEasesOnUnscaledTimeAndStopsAtTheSnap()
        {
            PlayScene.Build();
            InputTouchSmooth smooth = Source<InputTouchSmooth>("Gear");
            smooth.valueSmooth = 2;
            smooth.valueSnap = 0.05f;
            Time.timeScale = 0.5f;

            // A scaled ease would be halved by the 0.5 time scale. The expected 0.4 is unscaled: 5
            // steps × 0.04 s × 2 = 0.4.
            smooth.Set(1);
            Host.Run(0.2f);    // 5 physics steps of 0.04 real seconds each
            Assert.Equal(0.4f, smooth.valueCurrent, 4);
            Assert.Equal(0.4f, MnInputTouch.ins.stringFloat.dictionary["Gear"].value_, 4);

            Host.Run(0.28f);   // 12 steps: 0.96 lies within the snap
            // Seven more steps give 12 × 0.08 = 0.96. The remaining 0.04 is under the 0.05 snap,
            // so the value jumps to 1 and the component disables itself.
            Assert.Equal(1f, smooth.valueCurrent);
            Assert.False(smooth.enabled);
        }

        [Fact]
        public void InputDemoShowsEachSourceAndTheFinalValue()
        {
            PlayScene.Build();
            Example.ExampleInput demo = PlayScene.InputDemo();
            Host.Frame();
            Input.SetAxis("Jump", 1);
            MnInputTouch.Set("Jump", 0.3f);
            Input.gyro.rotationRateUnbiased = new Vector3(0, 0.4f, 0);
            float[] heard = new float[128];
            heard[7] = -0.6f;
            Microphone.Feed(heard);

            Host.Run(0.1f);

            // The microphone level is the sample's magnitude, 0.6 from −0.6. The touch value 0.3
            // is expected as the final value rather than the hardware one.
            Assert.Equal(0.6f, demo.valueMicrophone.fillAmount);
            Assert.Equal(0.4f, demo.valueGyro.fillAmount);
            Assert.Equal(0.5f, demo.valueHardware.fillAmount);
            Assert.Equal(0.3f, demo.valueTouch.fillAmount);
            Assert.Equal(0.3f, demo.valueFinal.fillAmount);
        }

        [Fact]
        public void MicrophoneLevelIsThePeakOfTheLatestWindowAndKeepsTheLastOneUntilItFills()
        {
            PlayScene.Build();
            MnInputMicrophone microphone = Source<MnInputMicrophone>("Jump");
            Host.Frame();

            float[] heard = new float[100];
            heard[50] = 0.9f;
            Microphone.Feed(heard);
            Host.Frame();
            Assert.Equal(0f, microphone.valueCurrent);   // 100 samples: the 128 window is not full

            // After 100 more samples there are 200. The latest 128-sample window starts at sample
            // 72, past the 0.9 at sample 50. Its peak magnitude is 0.2, since −0.1 counts as 0.1.
            for (int i = 0; i < heard.Length; i++) heard[i] = i % 2 == 0 ? 0.2f : -0.1f;
            Microphone.Feed(heard);
            Host.Run(0.1f);
            Assert.Equal(0.2f, microphone.valueCurrent);   // the 0.9 lies before the window
            Assert.Equal(0.2f, MnInput.KeyGetValue("Jump"));
        }

        [Fact]
        public void GyroRatesAreClampedAndCachedIntoTheirActions()
        {
            PlayScene.Build();
            MnInputGyro gyro = Make<MnInputGyro>();
            gyro.keyX = "Horizontal";
            gyro.keyZ = "Vertical";
            Input.SetAxis("Vertical", 0.7f);
            Input.gyro.rotationRateUnbiased = new Vector3(-3f, 0.5f, 0f);

            Host.Run(0.1f);

            // The x rate −3 is clamped to −1 and sent to "Horizontal". The z rate 0 counts as
            // resting, so "Vertical" keeps the hardware value 0.7.
            Assert.Equal(new Vector3(-1f, 0.5f, 0f), gyro.valueCurrent);
            Assert.Equal(-1f, MnInput.KeyGetValue("Horizontal"));
            Assert.Equal(0.7f, MnInput.KeyGetValue("Vertical"));   // a resting axis is not sent
        }
    }
}
