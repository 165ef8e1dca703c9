/*
 * Bench gives tests a list of what events said, Said to read it as one spaced string, and S to
 * build a component the way the inspector would. FrameworkTests checks that the first singleton
 * wins, that MnTick calls subscribers by their flags and interval while the time scale changes,
 * and how the OnString* keyed values register, pass thresholds and share keys. It also covers
 * relaying bools and sprites, selecting xDropdown entries by key, and copying a KeyValueGeneric.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using soltaLix;
using soltaLix.xKeyValue;
using Xunit;

namespace Game.Tests
{
    /// <summary>What the issue-8 test classes share: a list for what events said, and inspector-style setup.</summary>
    public abstract class Bench : World
    {
        protected readonly List<object> got = new List<object>();

        /// <summary>
        /// Joins the recorded values with spaces, so numbers and strings can be compared as one
        /// string.
        /// </summary>
        protected string Said { get { return string.Join(" ", got); } }

        /// <summary>A component set up on an inactive object, as the inspector would, then switched on.</summary>
        protected static T S<T>(Action<T> setup = null) where T : Component
        {
            GameObject go = new GameObject(typeof(T).Name);
            // Adding the component while inactive holds back Awake and OnEnable until setup has
            // run.
            go.SetActive(false);
            T c = go.AddComponent<T>();
            setup?.Invoke(c);
            go.SetActive(true);
            return c;
        }
    }

    /// <summary>Singletons, MnTick, the keyed values (OnString*) and their dictionaries.</summary>
    public class FrameworkTests : Bench
    {
        public class Ticker : xMonoBehaviour
        {
            /// <summary>
            /// One counter per callback, in this order: tick, fixed tick, late tick, interval tick.
            /// </summary>
            public int[] n = new int[4];
            protected override void OnTick() { n[0]++; }
            protected override void OnTickFixed() { n[1]++; }
            protected override void OnTickLate() { n[2]++; }
            protected override void OnTickInterval() { n[3]++; }
        }

        [Fact]
        public void SingletonFirstInstanceWinsLaterDestroysItsObject()
        {
            PlayScene.Build();
            MnTime first = MnTime.ins, second = Make<MnTime>();
            Host.Frame();
            Assert.Same(first, MnTime.ins);
            // A destroyed Unity object converts to false, so this checks that the later instance's
            // object is gone.
            Assert.False(second.gameObject);
        }

        [Fact]
        public void TicksReachSubscribersByFlagIntervalInRealTime()
        {
            PlayScene.Build();
            MnTick.ins.interval = 0.5f;
            Ticker all = S<Ticker>(t => t.behaviour = new xMonoBehaviour.xBehaviour { onTick = true, onTickFixed = true, onTickLate = true, onTickInterval = true });
            // Only the late flag is set, so this ticker must count late ticks alone.
            Ticker late = S<Ticker>(t => t.behaviour.onTickLate = true);
            Host.Run(1);
            // In one second each frame-based counter reaches 50, and an interval of 0.5 gives 2
            // interval ticks.
            Assert.Equal(new[] { 50, 50, 50, 2, 0, 0, 50, 0 }, all.n.Concat(late.n));
            Time.timeScale = 0;
            Host.Run(1);
            all.enabled = false;
            Host.Run(1);
            // With the time scale at zero the second second adds 50 ticks, 50 late ticks and 2
            // interval ticks but no fixed ticks. Once the component is disabled, the third second
            // adds nothing.
            Assert.Equal(new[] { 100, 50, 100, 4 }, all.n);
        }

        [Fact]
        public void CashLabelGetsSavedCashOnRegisterAndEachChange()
        {
            PlayScene.Build();
            // The saved cash is set before the label registers, so registration sends 700 rather
            // than the inspector's 5, and AddCash then sends 750.
            MnSave.ins.player.Cash = 700;
            S<OnStringInt>(l => { l.keyValue = new StringInt { key_ = "PlayerCash", value_ = 5 }; l.eventInt.eventClass.AddListener(v => got.Add(v)); });
            MnPlayer.ins.AddCash(50);
            Assert.Equal(new object[] { 700, 750 }, got);
        }

        [Fact]
        public void ThresholdsDropSmallChangesExceptZeroAndRefreshSendsTheCache()
        {
            OnStringInt i = S<OnStringInt>(l => { l.keyValue = new StringInt { key_ = "I", value_ = 100 }; l.threshold = 5; l.eventInt.eventClass.AddListener(v => got.Add(v)); });
            OnStringFloat f = S<OnStringFloat>(l => { l.keyValue = new StringFloat { key_ = "F", value_ = 1 }; l.threshold = 0.5f; l.eventFloat.eventClass.AddListener(v => got.Add(v)); });
            OnStringByte b = S<OnStringByte>(l => { l.keyValue = new StringByte("B", 10); l.threshold = 3; l.eventByte.eventClass.AddListener(v => got.Add(v)); });
            got.Clear();
            // Changes are measured from the last value sent. From 100 with threshold 5, 104 is
            // dropped, 95 (5 away) passes, 93 (2 from 95) is dropped, and 0 passes because it is
            // zero.
            foreach (int v in new[] { 104, 95, 93, 0 }) i.SetValue(v);
            // 1.3 is 0.3 from the last sent 1 and is dropped, while 1.6 is 0.6 away and is sent.
            foreach (float v in new[] { 1.3f, 1.6f }) f.SetValue(v);
            // Refresh also keeps the threshold: 1.8 is only 0.2 from 1.6 and sends nothing, while
            // 3 is sent.
            foreach (float v in new[] { 1.8f, 3f }) { f.SetCache(v); f.Refresh(); }
            // Byte operands promote to int: 255 to 1 is a change of 254.
            foreach (byte v in new byte[] { 12, 14, 255, 1 }) b.SetValue(v);
            Assert.Equal("95 0 1.6 3 14 255 1", Said);
        }

        [Fact]
        public void FirstRegistrantOwnsTheKeyLaterOnesAdoptIt()
        {
            OnStringString first = S<OnStringString>(l => { l.keyValue = new StringString { key_ = "Name", value_ = "Ann" }; l.eventString.eventClass.AddListener(v => got.Add("a" + v)); });
            OnStringString later = S<OnStringString>(l => { l.keyValue = new StringString { key_ = "Name", value_ = "Bob" }; l.eventString.eventClass.AddListener(v => got.Add("b" + v)); });
            later.SetValue("Cid");
            later.enabled = false;
            first.SetValue("Dan");
            // The later component takes the owner's Ann instead of its own Bob, values set through
            // either reach both, and once it is disabled only the first hears Dan.
            Assert.Equal("aAnn bAnn aCid bCid aDan", Said);
        }

        [Fact]
        public void BoolRelaysTrueFalseAndSpriteRelaysEveryValue()
        {
            // The pair is set before the component registers, so registration itself relays true
            // and the true event.
            OnStringBool.GetPair("Waiting").Set(true);
            OnStringBool c = S<OnStringBool>(l =>
            {
                l.keyValue = new soltaLix.xKeyValue.StringBool { key_ = "Waiting" };
                l.eventBool.eventClass.AddListener(v => got.Add(v));
                l.eventTrue.eventClass.AddListener(() => got.Add("T"));
                l.eventFalse.eventClass.AddListener(() => got.Add("F"));
            });
            c.SetValue(false);
            Sprite face = PlayScene.Blank("Face");
            OnStringSprite s = S<OnStringSprite>(l => { l.keyValue = new StringSprite { key_ = "Face" }; l.eventSprite.eventClass.AddListener(got.Add); });
            s.SetValue(face);
            s.SetValue(face);
            // The sprite component first relays its null value on registration and then relays the
            // same sprite twice, with no check for repeats.
            Assert.Equal(new object[] { true, "T", false, "F", null, face, face }, got);
        }

        [Fact]
        public void DropdownSelectsByKeyFromItsDictionary()
        {
            var dropdown = Make<UnityEngine.UI.Dropdown>();
            dropdown.AddOptions(new List<string> { "Low", "Mid", "High" });
            // Duplicate keys keep the last entry; the dropdown clamps the index.
            xDropdown x = S<xDropdown>(d => { d.target = dropdown; d.stringByte.array = new[] { new StringByte("High", 9), new StringByte("High", 2) }; });
            x.Select("High");
            x.Select(7);
            // The index 7 is clamped to 2, the last of the three options.
            Assert.Equal(2, x.valueCurrent);
            Assert.Throws<KeyNotFoundException>(() => x.Select("Ultra"));
        }

        [Fact]
        public void CopiedPairKeepsValuesButNotListeners()
        {
            KeyValueGeneric original = Make<KeyValueGeneric>();
            original.stringString.key_ = "Nick";
            original.stringString.onChange += got.Add;
            KeyValue<string, string> copy = UnityEngine.Object.Instantiate(original).stringString;
            copy.Set("Bob");
            Assert.Equal("Nick", copy.key_);
            // The copy keeps the serialized key, but the onChange subscriber of the original never
            // hears the copy's change.
            Assert.Empty(got);
        }
    }
}
