using System;
using System.Collections.Generic;
using Example;
using UnityEngine;
using soltaLix;
using soltaLix.xKeyValue;
using Xunit;

namespace Game.Tests
{
    /// <summary>Singletons, MnTick, the keyed values (OnString*) and the dictionaries behind them.</summary>
    public class FrameworkTests : World
    {
        public class Ticker : xMonoBehaviour
        {
            public int tick, fix, late, interval;
            protected override void OnTick() { tick++; }
            protected override void OnTickFixed() { fix++; }
            protected override void OnTickLate() { late++; }
            protected override void OnTickInterval() { interval++; }
        }

        /// <summary>A component on an inactive object, set up as the inspector would, then switched on.</summary>
        internal static T Scene<T>(Action<T> setup) where T : Component
        {
            GameObject go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            T c = go.AddComponent<T>();
            setup(c);
            go.SetActive(true);
            return c;
        }

        [Fact]
        public void SingletonFirstInstanceWinsLaterDestroysItsObject()
        {
            PlayScene.Build();
            MnTime first = MnTime.ins;
            MnTime second = Make<MnTime>("Second");
            Host.Frame();

            Assert.Same(first, MnTime.ins);
            Assert.True(first.gameObject);
            Assert.False(second.gameObject);
        }

        [Fact]
        public void TicksReachSubscribersByFlagIntervalInRealTime()
        {
            PlayScene.Build();
            MnTick.ins.interval = 0.5f;
            Ticker all = Scene<Ticker>(t => t.behaviour = new xMonoBehaviour.xBehaviour { onTick = true, onTickFixed = true, onTickLate = true, onTickInterval = true });
            Ticker some = Scene<Ticker>(t => t.behaviour = new xMonoBehaviour.xBehaviour { onTickLate = true });

            Host.Run(1);
            Assert.Equal(new[] { 50, 50, 50, 2 }, new[] { all.tick, all.fix, all.late, all.interval });
            Assert.Equal(new[] { 0, 0, 50, 0 }, new[] { some.tick, some.fix, some.late, some.interval });

            // Paused: no fixed steps, the interval keeps real time.
            Time.timeScale = 0;
            Host.Run(1);
            Assert.Equal(new[] { 100, 50, 100, 4 }, new[] { all.tick, all.fix, all.late, all.interval });

            all.enabled = false;
            Host.Run(1);
            Assert.Equal(new[] { 100, 50, 100, 4 }, new[] { all.tick, all.fix, all.late, all.interval });
            Assert.Equal(150, some.late);
        }

        [Fact]
        public void CashLabelGetsSavedCashOnRegisterAndEachChange()
        {
            PlayScene.Build();
            MnSave.ins.player.Cash = 700;
            List<int> shown = new List<int>();
            OnStringInt label = Scene<OnStringInt>(l =>
            {
                l.keyValue = new StringInt { key_ = "PlayerCash", value_ = 5 };
                l.eventInt.eventClass.AddListener(shown.Add);
            });

            MnPlayer.ins.AddCash(50);
            Assert.Equal(new[] { 700, 750 }, shown);
            Assert.Same(OnStringInt.GetPair("PlayerCash"), label.keyValue);
        }

        [Theory]
        // value_ 100, threshold 5: a change below the threshold is dropped, 0 is always sent.
        [InlineData(104, false)]
        [InlineData(95, true)]
        [InlineData(0, true)]
        public void IntThresholdDropsSmallChangesButNotZero(int value, bool sent)
        {
            List<int> got = new List<int>();
            OnStringInt c = Scene<OnStringInt>(l => { l.keyValue = new StringInt { key_ = "K", value_ = 100 }; l.threshold = 5; });
            c.eventInt.eventClass.AddListener(got.Add);
            c.SetValue(value);
            Assert.Equal(sent ? new[] { value } : new int[0], got);
            Assert.Equal(sent ? value : 100, c.keyValue.Get());
        }

        [Fact]
        public void FloatAndByteThresholdsForcedZeroAndCacheRefresh()
        {
            List<float> floats = new List<float>();
            OnStringFloat f = Scene<OnStringFloat>(l => { l.keyValue = new StringFloat { key_ = "F", value_ = 1 }; l.threshold = 0.5f; });
            f.eventFloat.eventClass.AddListener(floats.Add);
            f.SetValue(1.3f);
            f.SetValue(1.6f);
            f.SetCache(1.8f);
            f.Refresh();
            f.SetCache(3f);
            f.Refresh();
            f.SetValue(0);
            Assert.Equal(new[] { 1.6f, 3f, 0f }, floats);

            // Byte operands promote to int: 255 to 1 is a change of 254, not 2.
            List<byte> bytes = new List<byte>();
            OnStringByte b = Scene<OnStringByte>(l => { l.keyValue = new StringByte("B", 10); l.threshold = 3; });
            b.eventByte.eventClass.AddListener(bytes.Add);
            b.SetValue(12);
            b.SetValue(14);
            b.SetValue(255);
            b.SetValue(1);
            Assert.Equal(new byte[] { 14, 255, 1 }, bytes.ToArray());
        }

        [Fact]
        public void FirstRegistrantOwnsKeyLaterOnesAdoptIt()
        {
            List<string> a = new List<string>(), b = new List<string>();
            OnStringString first = Scene<OnStringString>(l => { l.keyValue = new StringString { key_ = "Name", value_ = "Ann" }; l.eventString.eventClass.AddListener(a.Add); });
            OnStringString later = Scene<OnStringString>(l => { l.keyValue = new StringString { key_ = "Name", value_ = "Bob" }; l.eventString.eventClass.AddListener(b.Add); });
            later.SetValue("Cid");
            later.enabled = false;
            first.SetCache("Dan");
            first.Refresh();

            Assert.Equal(new[] { "Ann", "Cid", "Dan" }, a);
            Assert.Equal(new[] { "Ann", "Cid" }, b);
            Assert.Same(first.keyValue, later.keyValue);
        }

        [Fact]
        public void BoolRelaysTrueFalseAndSpriteRelaysEveryValue()
        {
            List<string> got = new List<string>();
            OnStringBool.GetPair("Waiting").Set(true);
            OnStringBool c = Scene<OnStringBool>(l =>
            {
                l.keyValue = new soltaLix.xKeyValue.StringBool { key_ = "Waiting" };
                l.eventBool.eventClass.AddListener(v => got.Add(v.ToString()));
                l.eventTrue.eventClass.AddListener(() => got.Add("T"));
                l.eventFalse.eventClass.AddListener(() => got.Add("F"));
            });
            c.SetValue(false);
            Assert.Equal(new[] { "True", "T", "False", "F" }, got);

            Sprite face = PlayScene.Blank("Face");
            List<Sprite> sprites = new List<Sprite>();
            OnStringSprite s = Scene<OnStringSprite>(l => { l.keyValue = new StringSprite { key_ = "Face" }; l.eventSprite.eventClass.AddListener(sprites.Add); });
            s.SetValue(face);
            s.SetValue(face);
            Assert.Equal(new[] { null, face, face }, sprites);
        }

        [Fact]
        public void DropdownSelectsByKeyFromItsDictionary()
        {
            GameObject go = new GameObject("Quality");
            go.SetActive(false);
            UnityEngine.UI.Dropdown dropdown = go.AddComponent<UnityEngine.UI.Dropdown>();
            dropdown.AddOptions(new List<string> { "Low", "Mid", "High" });
            xDropdown x = go.AddComponent<xDropdown>();
            x.target = dropdown;
            // Duplicate keys keep the last entry; edits after Init are not read.
            x.stringByte.array = new[] { new StringByte("High", 9), new StringByte("Mid", 1), new StringByte("High", 2) };
            go.SetActive(true);
            x.stringByte.array = new StringByte[0];

            x.Select("High");
            Assert.Equal(2, x.valueCurrent);
            x.Select(7);
            Assert.Equal(2, x.valueCurrent);
            Assert.Throws<KeyNotFoundException>(() => x.Select("Ultra"));
        }

        [Fact]
        public void CopiedPairKeepsValuesButNotListeners()
        {
            KeyValueGeneric original = Make<KeyValueGeneric>();
            original.stringString.key_ = "Nick";
            original.stringString.Set("Ann");
            List<string> heard = new List<string>();
            original.stringString.onChange += heard.Add;

            KeyValueGeneric copy = UnityEngine.Object.Instantiate(original);
            copy.stringString.Set("Bob");

            Assert.Equal("Nick", copy.stringString.key_);
            Assert.Equal("Ann", original.stringString.Get());
            Assert.Empty(heard);
        }
    }
}
