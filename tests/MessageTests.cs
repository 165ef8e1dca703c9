using System;
using System.Collections.Generic;
using Example;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using soltaLix.Events;
using soltaLix.Msn;
using soltaLix.Msn.Broadcast;
using soltaLix.Msn.Listen;
using soltaLix.Msn.Register;
using soltaLix.OnEvent;
using soltaLix.Tool;
using soltaLix.xPhysics;
using Xunit;
using static Game.Tests.FrameworkTests;
using MsnBroadcast = soltaLix.Msn.MsnBroadcast;
using KeyBroadcast = soltaLix.Msn.Broadcast.MsnBroadcast;

namespace Game.Tests
{
    /// <summary>Messenger pairs, the obsolete Msn components, and the event logic relays.</summary>
    public class MessageTests : World
    {
        private static T Send<T>(string key, Action<T> setup = null) where T : MsnBroadcastBase
        {
            T b = Make<T>();
            b.key = key;
            setup?.Invoke(b);
            return b;
        }

        [Fact]
        public void FindMissionBroadcastStartsTheSearch()
        {
            PlayScene scene = PlayScene.Build();
            Host.Frame();
            scene.SpawnCar();

            Send<KeyBroadcast>("FindMission").Broadcast();

            Assert.Same(scene.passengerPoints[0], scene.findMission.randomPassengerPoint);
            Assert.True(scene.passengerPoints[0].gameObject.activeSelf);
        }

        [Fact]
        public void BroadcastsReachOnlyListenersOfTheirKeyAndType()
        {
            List<string> got = new List<string>();
            Scene<MsnListen>(l => { l.key = "K"; l.eventUnity.eventClass.AddListener(() => got.Add("unit")); });
            Scene<MsnListenBool>(l => { l.key = "K"; l.eventBool.eventClass.AddListener(v => got.Add("bool " + v)); });
            Scene<MsnListenInt>(l => { l.key = "K"; l.eventInt.eventClass.AddListener(v => got.Add("int " + v)); });
            Scene<MsnListenFloat>(l => { l.key = "K"; l.eventFloat.eventClass.AddListener(v => got.Add("float " + v)); });
            Scene<MsnListenString>(l => { l.key = "K"; l.eventString.eventClass.AddListener(v => got.Add("string " + v)); });
            Scene<MsnListenInt>(l => { l.key = "Other"; l.eventInt.eventClass.AddListener(v => got.Add("other " + v)); });

            MsnBroadcastInt i = Send<MsnBroadcastInt>("K", b => b.value = 3);
            i.Broadcast();
            i.BroadcastDynamic(4);
            Send<MsnBroadcastBool>("K", b => b.value = true).BroadcastDynamic(false);
            Send<MsnBroadcastFloat>("K", b => b.value = 0.5f).Broadcast();
            Send<MsnBroadcastString>("K", b => b.value = "s").Broadcast();
            KeyBroadcast plain = Send<KeyBroadcast>("K");
            plain.Broadcast();
            plain.BroadcastDynamic("Other");

            Assert.Equal(new[] { "int 3", "int 4", "bool False", "float 0.5", "string s", "unit" }, got);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void WorkDisabledKeepsAListenerWhileInactive(bool workDisabled)
        {
            int heard = 0;
            MsnListen l = Scene<MsnListen>(x => { x.key = "Ping"; x.workDisabled = workDisabled; x.eventUnity.eventClass.AddListener(() => heard++); });
            l.gameObject.SetActive(false);
            Messenger.Broadcast("Ping");
            Assert.Equal(workDisabled ? 1 : 0, heard);
            l.gameObject.SetActive(true);
            Messenger.Broadcast("Ping");
            UnityEngine.Object.Destroy(l.gameObject);
            Host.Frame();
            Messenger.Broadcast("Ping");
            Assert.Equal(workDisabled ? 2 : 1, heard);
        }

        [Fact]
        public void RegisterChildWakesListenersUnderHiddenPanels()
        {
            GameObject root = new GameObject("Menu");
            root.SetActive(false);
            GameObject panel = new GameObject("Panel");
            panel.transform.SetParent(root.transform);
            panel.SetActive(false);
            GameObject label = new GameObject("Title");
            label.transform.SetParent(panel.transform);
            List<string> got = new List<string>();
            MsnListenString l = label.AddComponent<MsnListenString>();
            l.key = "Title";
            l.eventString.eventClass.AddListener(got.Add);
            MsnRegisterChild register = root.AddComponent<MsnRegisterChild>();
            root.SetActive(true);

            Messenger<string>.Broadcast("Title", "Hi");
            UnityEngine.Object.Destroy(register);
            Host.Frame();
            Messenger<string>.Broadcast("Title", "Bye");
            Assert.Equal(new[] { "Hi" }, got);
        }

        [Fact]
        public void ObsoleteBroadcastSendsEachParameterTypeToItsListener()
        {
            Text text = Make<Text>();
            Scene<MsnLabel>(m => { m.eventType = "Ui"; m.subType = "Title"; m.label = text; });
            Scene<MsnLabel>(m => { m.eventType = "Ui"; m.subType = "Other"; m.label = Make<Text>(); });
            Slider slider = Make<Slider>();
            Scene<MsnSlider>(m => { m.eventType = "Ui"; m.subType = "Volume"; m.slider = slider; });
            MsnSetActive shown = Scene<MsnSetActive>(m => { m.eventType = "Ui"; m.subType = "Panel"; });
            List<object> got = new List<object>();
            Scene<MsnListen>(l => { l.key = "Ui"; l.eventUnity.eventClass.AddListener(() => got.Add("none")); });
            Scene<MsnOnCallObj>(m => { m.eventType = "Ui"; m.subType = "Obj"; m.onCall.eventClass.AddListener(got.Add); });
            Messenger<string, int>.AddListener("Ui", (s, v) => got.Add(s + v));

            MsnBroadcast b = Make<MsnBroadcast>();
            b.eventType = "Ui";
            void Send(MsnBroadcast.ParameterType type, string sub) { b.type = type; b.subType = sub; b.Broadcast(); }
            b.string_ = "Hello";
            Send(MsnBroadcast.ParameterType.String, "Title");
            b.float_ = 3;
            Send(MsnBroadcast.ParameterType.Float, "Volume");
            b.bool_ = false;
            Send(MsnBroadcast.ParameterType.Bool, "Panel");
            b.int_ = 7;
            Send(MsnBroadcast.ParameterType.Int, "Count");
            Send(MsnBroadcast.ParameterType.None, "");
            Messenger<string, object>.Broadcast("Ui", "Obj", 42);
            Messenger<string, object>.Broadcast("Ui", "Else", 43);

            Assert.Equal("Hello", text.text);
            Assert.Equal(1, slider.value);
            Assert.False(shown.gameObject.activeSelf);
            b.bool_ = true;
            Send(MsnBroadcast.ParameterType.Bool, "Panel");
            Assert.True(shown.gameObject.activeSelf);
            Assert.Equal(new object[] { "Count7", "none", 42 }, got);
        }

        [Fact]
        public void TickBoxesAndTogglesShowOnlyTheSelectedOneOfAGroup()
        {
            MsnTickBox Box(string sub) => Scene<MsnTickBox>(m => { m.eventType = "Skin"; m.subType = sub; m.checkMark = new GameObject("Check"); });
            MsnTickBox a = Box("A"), b = Box("A"), other = Box("B");
            int called = 0;
            Scene<MsnOnCall>(m => { m.eventType = "Skin"; m.subType = "A"; m.onCall.AddListener(() => called++); });
            a.SelectThis();
            b.SelectThis();
            Assert.Equal(new[] { false, true, true }, new[] { a.checkMark.activeSelf, b.checkMark.activeSelf, other.checkMark.activeSelf });
            Assert.Equal(2, called);

            MsnToggle Tab() => Scene<MsnToggle>(m => { m.eventType = "Tabs"; m.subType = "Main"; });
            MsnToggle one = Tab(), two = Tab();
            two.Toggle();
            Assert.False(one.gameObject.activeSelf);
            one.Toggle();
            Assert.Equal(new[] { true, false }, new[] { one.gameObject.activeSelf, two.gameObject.activeSelf });
        }

        [Fact]
        public void PauseMessagesFreezeBodiesOfTheirLayerAndResumeTheirMotion()
        {
            Rigidbody Body(string name, Vector3 velocity)
            {
                Rigidbody r = new GameObject(name).AddComponent<Rigidbody>();
                r.useGravity = false;
                r.velocity = velocity;
                return r;
            }
            Rigidbody traffic = Body("Traffic", Vector3.forward * 10), player = Body("Player", Vector3.forward * 10);
            traffic.gameObject.AddComponent<PauseRigidbody>().layer = "Traffic";
            player.gameObject.AddComponent<PauseRigidbody>().layer = "Player";
            MsnBroadcast pause = Make<MsnBroadcast>();
            pause.eventType = "PauseRigidbody";
            pause.subType = "Traffic";
            pause.type = MsnBroadcast.ParameterType.Bool;
            pause.bool_ = true;
            pause.Broadcast();
            Host.Run(1);
            Assert.Equal(0, traffic.position.z, 3);
            Assert.Equal(10, player.position.z, 1);
            pause.bool_ = false;
            pause.Broadcast();
            Assert.Equal(10, traffic.velocity.z, 3);

            // MsnOnPausePhysics also switches the listed scripts and tells its events.
            Rigidbody car = Body("Car", Vector3.right * 5);
            EventOnUpdate script = car.gameObject.AddComponent<EventOnUpdate>();
            List<string> said = new List<string>();
            car.gameObject.SetActive(false);
            MsnOnPausePhysics p = car.gameObject.AddComponent<MsnOnPausePhysics>();
            p.eventType = "Pause";
            p.workDisabled = false;
            p.scripts = new MonoBehaviour[] { script };
            p.onPause.AddListener(() => said.Add("pause"));
            p.onUnPause.AddListener(() => said.Add("resume"));
            car.gameObject.SetActive(true);
            Messenger<string, bool>.Broadcast("Pause", "", true);
            Assert.True(car.isKinematic);
            Assert.False(script.enabled);
            car.velocity = Vector3.zero;
            Messenger<string, bool>.Broadcast("Pause", "", false);
            Assert.Equal(new Vector3(5, 0, 0), car.velocity);
            Assert.True(script.enabled);
            car.gameObject.SetActive(false);
            Messenger<string, bool>.Broadcast("Pause", "", true);
            Assert.Equal(new[] { "pause", "resume" }, said);
        }

        [Fact]
        public void FxButtonClickSendsShotButton()
        {
            int shots = 0;
            Scene<MsnListen>(l => { l.key = "ShotButton"; l.eventUnity.eventClass.AddListener(() => shots++); });
            Make<FxButton>().OnPointerClick(new PointerEventData(EventSystem.current));
            Assert.Equal(1, shots);
        }

        // ---- event logic ---------------------------------------------------------------------

        [Fact]
        public void CashCompareEnablesBuyButtonThroughChainedRelays()
        {
            PlayScene.Build();
            GameObject buy = new GameObject("Buy");
            CompareInt compare = Make<CompareInt>();
            compare.valueCompare = 2000;
            compare.isEqual = compare.isGreat = true;
            compare.eventBool.eventClass.AddPersistentListener((UnityEngine.Events.UnityAction<bool>)buy.SetActive);
            Scene<soltaLix.OnStringInt>(l =>
            {
                l.keyValue = new soltaLix.xKeyValue.StringInt { key_ = "PlayerCash" };
                l.eventInt.eventClass.AddPersistentListener((UnityEngine.Events.UnityAction<int>)compare.OnCall);
            });
            Assert.False(buy.activeSelf);
            soltaLix.MnSave.ins.player.Cash = 2000;
            Assert.True(buy.activeSelf);
        }

        [Theory]
        [InlineData(false, false, false, 5, false)]
        [InlineData(true, false, false, 5, true)]
        [InlineData(true, true, false, 4, true)]
        [InlineData(true, true, false, 6, false)]
        [InlineData(false, true, true, 5, false)]
        [InlineData(false, true, true, 6, true)]
        public void CompareFlagsCombineAsOr(bool equal, bool less, bool great, int value, bool expected)
        {
            List<string> got = new List<string>();
            CompareInt c = Make<CompareInt>();
            c.valueCompare = 5;
            c.isEqual = equal;
            c.isLess = less;
            c.isGreat = great;
            c.eventBool.eventClass.AddListener(v => got.Add(v.ToString()));
            c.eventTrue.eventClass.AddListener(() => got.Add("T"));
            c.eventFalse.eventClass.AddListener(() => got.Add("F"));
            c.OnCall(value);
            Assert.Equal(new[] { expected.ToString(), expected ? "T" : "F" }, got);
        }

        [Fact]
        public void ByteFloatAndStringComparesAndFormatters()
        {
            List<bool> got = new List<bool>();
            CompareByte b = Make<CompareByte>();
            b.valueCompare = 200;
            b.isGreat = true;
            b.eventBool.eventClass.AddListener(got.Add);
            b.OnCall(201);
            b.OnCall(200);
            CompareFloat f = Make<CompareFloat>();
            f.valueCompare = 0.5f;
            f.isLess = true;
            f.eventBool.eventClass.AddListener(got.Add);
            f.OnCall(0.49f);
            f.OnCall(float.NaN);
            CompareString s = Make<CompareString>();
            s.valueCompare = "Taxi";
            s.eventBool.eventClass.AddListener(got.Add);
            s.OnCall("Taxi");
            s.OnCall("taxi");
            Assert.Equal(new[] { true, false, true, false, true, false }, got);

            List<string> text = new List<string>();
            soltaLix.OnEvent.ToString t = Make<soltaLix.OnEvent.ToString>();
            t.eventString.eventClass.AddListener(text.Add);
            t.FromFloat(3.7f);
            t.format = "D3";
            t.FromInt(12);
            t.FromByte(7);
            AddString add = Make<AddString>();
            add.eventString.eventClass.AddListener(text.Add);
            add.front = "$";
            add.end = " {0}";
            add.OnCall("5");
            add.arg = new[] { "cash" };
            add.OnCall("5");
            Assert.Equal(new[] { "4", "012", "007", "$5 {0}", "$5 cash" }, text);
        }

        [Fact]
        public void MouseAndLifecycleMessagesReachTheirEvents()
        {
            List<string> got = new List<string>();
            EventOnMouse mouse = Make<EventOnMouse>();
            foreach (var f in typeof(EventOnMouse).GetFields())
            {
                string name = f.Name;
                ((UnityEngine.Events.UnityEvent)f.GetValue(mouse)).AddListener(() => got.Add(name));
            }
            foreach (string m in new[] { "OnMouseEnter", "OnMouseOver", "OnMouseDown", "OnMouseDrag", "OnMouseUp", "OnMouseUpAsButton", "OnMouseExit" })
                mouse.gameObject.SendMessage(m);
            Assert.Equal(new[] { "onMouseEnter", "onMouseOver", "onMouseDown", "onMouseDrag", "onMouseUp", "onMouseUpAsButton", "onMouseExit" }, got);

            got.Clear();
            EventOnSingle single = Scene<EventOnSingle>(e =>
            {
                foreach (var f in typeof(EventOnSingle).GetFields())
                {
                    string name = f.Name;
                    ((UnityEngine.Events.UnityEvent)f.GetValue(e)).AddListener(() => got.Add(name));
                }
            });
            int starts = 0, updates = 0;
            Make<EventOnStart>().onCondition.AddListener(() => starts++);
            EventOnUpdate update = Make<EventOnUpdate>();
            update.onCondition.AddListener(() => updates++);
            Host.Run(0.1f);
            update.enabled = false;
            Host.Run(0.1f);
            single.OnCall();
            UnityEngine.Object.Destroy(single.gameObject);
            Host.Frame();
            Assert.Equal(new[] { "onAwake", "onEnable", "onStart", "onCall", "onDisable", "onDestroy" }, got);
            Assert.Equal(1, starts);
            Assert.Equal(5, updates);
        }

        [Fact]
        public void PhysicsEventCountsOverlapsByNameThenTag()
        {
            BoxCollider zone = new GameObject("Zone").AddComponent<BoxCollider>();
            zone.isTrigger = true;
            zone.size = new Vector3(10, 10, 10);
            EventOnPhysics e = zone.gameObject.AddComponent<EventOnPhysics>();
            e.otherName = "Taxi";
            e.otherTag = "Player";
            List<string> got = new List<string>();
            e.onEnter.AddListener(() => got.Add("enter"));
            e.onExit.AddListener(() => got.Add("exit"));
            Rigidbody Car(string name, string tag)
            {
                GameObject go = new GameObject(name);
                go.tag = tag;
                go.transform.position = new Vector3(0, 0, 100);
                go.AddComponent<BoxCollider>();
                Rigidbody r = go.AddComponent<Rigidbody>();
                r.useGravity = false;
                return r;
            }
            Rigidbody taxi = Car("Taxi", "Untagged"), other = Car("Van", "Player"), stranger = Car("Bus", "Untagged");
            foreach (Rigidbody r in new[] { taxi, other, stranger }) r.position = Vector3.zero;
            Host.Frame();
            Assert.Equal(new[] { "enter", "enter" }, got);
            taxi.position = new Vector3(0, 0, 100);
            Host.Frame();
            Assert.Equal(2, got.Count);
            other.position = new Vector3(0, 0, 100);
            Host.Frame();
            Assert.Equal(new[] { "enter", "enter", "exit" }, got);
        }
    }
}
