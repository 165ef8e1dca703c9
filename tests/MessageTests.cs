/*
 * Exercises the message bus, from typed broadcasters and listeners, through the Msn components
 * keyed by eventType and subType, to the OnEvent relays, compares and formatters. Each test builds
 * its components and then fires broadcasts or calls handlers directly. Most tests record what
 * listeners hear and compare that record with one expected string. Several tests advance frames
 * with Host so that deferred destruction, Start and physics callbacks take effect before the next
 * step.
 */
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
using soltaLix.xPhysics;
using Xunit;
using MsnBroadcast = soltaLix.Msn.MsnBroadcast;
using KeyBroadcast = soltaLix.Msn.Broadcast.MsnBroadcast;
using Type = soltaLix.Msn.MsnBroadcast.ParameterType;

namespace Game.Tests
{
    /// <summary>Messenger pairs, the obsolete Msn components, and the event logic relays.</summary>
    public class MessageTests : Bench
    {
        /// <summary>
        /// Builds a bare rigidbody moving along z. Gravity is off, so its z position changes only
        /// through its velocity, which the pause test measures in whole units.
        /// </summary>
        private static Rigidbody Body(string name, float vz, string tag = "Untagged")
        {
            Rigidbody r = new GameObject(name).AddComponent<Rigidbody>();
            r.tag = tag;
            r.useGravity = false;
            r.velocity = new Vector3(0, 0, vz);
            return r;
        }

        [Fact]
        public void FindMissionBroadcastStartsTheSearch()
        {
            // One frame runs between Build and SpawnCar, and then a key-only "FindMission"
            // broadcast is expected to activate the first passenger point.
            PlayScene scene = PlayScene.Build();
            Host.Frame();
            scene.SpawnCar();
            S<KeyBroadcast>(b => b.key = "FindMission").Broadcast();
            Assert.True(scene.passengerPoints[0].gameObject.activeSelf);
        }

        [Fact]
        public void BroadcastsReachOnlyListenersOfTheirKeyAndType()
        {
            // Five listeners share key "K" with different parameter types, and one listens on
            // "ShotButton". Each typed broadcast is expected to reach only the listener of its own
            // type, so the int listener hears 3 and then 4.
            S<MsnListen>(l => { l.key = "K"; l.eventUnity.eventClass.AddListener(() => got.Add("unit")); });
            S<MsnListenBool>(l => { l.key = "K"; l.eventBool.eventClass.AddListener(v => got.Add(v)); });
            S<MsnListenInt>(l => { l.key = "K"; l.eventInt.eventClass.AddListener(v => got.Add(v)); });
            S<MsnListenFloat>(l => { l.key = "K"; l.eventFloat.eventClass.AddListener(v => got.Add(v)); });
            S<MsnListenString>(l => { l.key = "K"; l.eventString.eventClass.AddListener(got.Add); });
            S<MsnListen>(l => { l.key = "ShotButton"; l.eventUnity.eventClass.AddListener(() => got.Add("shot")); });
            MsnBroadcastInt i = S<MsnBroadcastInt>(b => { b.key = "K"; b.value = 3; });
            i.Broadcast();
            i.BroadcastDynamic(4);
            S<MsnBroadcastBool>(b => b.key = "K").BroadcastDynamic(true);
            S<MsnBroadcastFloat>(b => { b.key = "K"; b.value = 0.5f; }).Broadcast();
            S<MsnBroadcastString>(b => { b.key = "K"; b.value = "s"; }).Broadcast();
            // A Broadcast on "Other" reaches nobody. BroadcastDynamic takes the key as its
            // argument, so it fires the unit listener on "K".
            KeyBroadcast plain = S<KeyBroadcast>(b => b.key = "Other");
            plain.Broadcast();
            plain.BroadcastDynamic("K");
            // The FxButton click is expected to broadcast "ShotButton", which adds "shot" after
            // "unit".
            Make<soltaLix.Tool.FxButton>().OnPointerClick(new PointerEventData(EventSystem.current));
            Assert.Equal("3 4 True 0.5 s unit shot", Said);
        }

        [Theory]
        [InlineData(true, 2)]
        [InlineData(false, 1)]
        public void WorkDisabledKeepsAListenerWhileInactive(bool workDisabled, int heard)
        {
            // With workDisabled, the listener hears Ping while its object is inactive and again
            // once it is active, 2 in all. Without it, only the active broadcast counts, so 1.
            // Neither case hears after destruction.
            MsnListen l = S<MsnListen>(x => { x.key = "Ping"; x.workDisabled = workDisabled; x.eventUnity.eventClass.AddListener(() => got.Add(1)); });
            l.gameObject.SetActive(false);
            Messenger.Broadcast("Ping");
            l.gameObject.SetActive(true);
            Messenger.Broadcast("Ping");
            Object.Destroy(l.gameObject);
            // Object.Destroy takes effect at the end of the frame, so this frame must run before
            // the last broadcast.
            Host.Frame();
            Messenger.Broadcast("Ping");
            Assert.Equal(heard, got.Count);
        }

        [Fact]
        public void RegisterChildWakesListenersUnderHiddenPanels()
        {
            GameObject root = new GameObject(), panel = new GameObject(), label = new GameObject();
            // Root and panel both start inactive, and activating root alone leaves the panel
            // hidden. Only MsnRegisterChild can therefore make the label's listener hear "Hi".
            root.SetActive(false);
            panel.transform.SetParent(root.transform);
            panel.SetActive(false);
            label.transform.SetParent(panel.transform);
            MsnListenString l = label.AddComponent<MsnListenString>();
            l.key = "Title";
            l.eventString.eventClass.AddListener(got.Add);
            MsnRegisterChild register = root.AddComponent<MsnRegisterChild>();
            root.SetActive(true);
            Messenger<string>.Broadcast("Title", "Hi");
            // Removing the register is expected to drop the listener again, so "Bye" is not heard.
            Object.Destroy(register);
            Host.Frame();
            Messenger<string>.Broadcast("Title", "Bye");
            Assert.Equal("Hi", Said);
        }

        [Fact]
        public void ObsoleteBroadcastSendsEachParameterTypeToItsListener()
        {
            Text text = Make<Text>();
            Slider slider = Make<Slider>();
            S<MsnLabel>(m => { m.eventType = "Ui"; m.subType = "Title"; m.label = text; });
            S<MsnSlider>(m => { m.eventType = "Ui"; m.subType = "Volume"; m.slider = slider; });
            MsnSetActive panel = S<MsnSetActive>(m => { m.eventType = "Ui"; m.subType = "Panel"; });
            S<MsnListen>(l => { l.key = "Ui"; l.eventUnity.eventClass.AddListener(() => got.Add(panel.gameObject.activeSelf)); });
            S<MsnOnCallObj>(m => { m.eventType = "Ui"; m.subType = "Obj"; m.onCall.eventClass.AddListener(got.Add); });
            Callback<string, int> count = (s, v) => got.Add(s + v);
            Messenger<string, int>.AddListener("Ui", count);
            // One broadcaster is reused. The loop changes its type, subType and bool before each
            // send, while string, float and int stay fixed.
            MsnBroadcast b = S<MsnBroadcast>(x => { x.eventType = "Ui"; x.string_ = "Hello"; x.float_ = 3; x.int_ = 7; });
            // Trace: String/Title sets the label to "Hello". Float/Volume sends 3, which the
            // slider's default 0..1 range clamps to 1. Bool/Panel false hides the panel. None
            // reaches only the plain "Ui" listener, which records False. Bool/Panel true shows the
            // panel again. Int/Count reaches the <string,int> callback as "Count7".
            foreach (var (type, sub, on) in new[] { (Type.String, "Title", false), (Type.Float, "Volume", false), (Type.Bool, "Panel", false), (Type.None, "", false), (Type.Bool, "Panel", true), (Type.Int, "Count", false) })
            {
                b.type = type;
                b.subType = sub;
                b.bool_ = on;
                b.Broadcast();
            }
            // Object payloads reach MsnOnCallObj only on its own subType. "Obj" records 42, while
            // "Title" with 43 changes neither it nor the label.
            Messenger<string, object>.Broadcast("Ui", "Obj", 42);
            Messenger<string, object>.Broadcast("Ui", "Title", 43);
            // The static Messenger would otherwise keep this test's delegate.
            Messenger<string, int>.RemoveListener("Ui", count);
            Assert.Equal("Hello 1 True", string.Join(" ", text.text, slider.value, panel.gameObject.activeSelf));
            Assert.Equal("False Count7 42", Said);
        }

        [Fact]
        public void TickBoxesAndTogglesShowOnlyTheSelectedOneOfAGroup()
        {
            // Each tick box gets its own check mark, which starts active like any new GameObject.
            MsnTickBox Box(string sub) => S<MsnTickBox>(m => { m.eventType = "Skin"; m.subType = sub; m.checkMark = new GameObject(); });
            MsnToggle Tab() => S<MsnToggle>(m => { m.eventType = "Tabs"; m.subType = "Main"; });
            MsnTickBox a = Box("A"), b = Box("A"), c = Box("B");
            MsnToggle one = Tab(), two = Tab();
            S<MsnOnCall>(m => { m.eventType = "Skin"; m.subType = "A"; m.onCall.AddListener(() => got.Add("A")); });
            // Selecting b after a turns a's mark off and leaves b's on, while c, on subType "B",
            // keeps its mark. Each selection of "A" fires the MsnOnCall listener once, giving "A
            // A". Toggling two and then one leaves only one active in the "Main" group.
            a.SelectThis();
            b.SelectThis();
            two.Toggle();
            one.Toggle();
            Assert.Equal("False True True True False A A", string.Join(" ", a.checkMark.activeSelf, b.checkMark.activeSelf, c.checkMark.activeSelf, one.gameObject.activeSelf, two.gameObject.activeSelf, Said));
        }

        [Fact]
        public void PauseMessagesFreezeBodiesOfTheirLayerAndResumeTheirMotion()
        {
            Rigidbody traffic = Body("Traffic", 10), player = Body("Player", 10);
            traffic.gameObject.AddComponent<PauseRigidbody>().layer = "Traffic";
            player.gameObject.AddComponent<PauseRigidbody>().layer = "Player";
            MsnBroadcast pause = S<MsnBroadcast>(x => { x.eventType = "PauseRigidbody"; x.subType = "Traffic"; x.type = Type.Bool; x.bool_ = true; });
            // Only the traffic layer is paused. After one second the player has moved 10 units
            // while traffic stays at 0, and unpausing restores the traffic velocity of 10.
            pause.Broadcast();
            Host.Run(1);
            pause.bool_ = false;
            pause.Broadcast();
            Assert.Equal("0 10 10", string.Join(" ", Mathf.Round(traffic.position.z), Mathf.Round(player.position.z), traffic.velocity.z));

            // MsnOnPausePhysics also switches its scripts; without workDisabled it listens only while enabled.
            Rigidbody car = Body("Car", 5);
            car.gameObject.SetActive(false);
            MsnOnPausePhysics p = car.gameObject.AddComponent<MsnOnPausePhysics>();
            p.eventType = "Pause";
            p.workDisabled = false;
            p.scripts = new MonoBehaviour[] { car.gameObject.AddComponent<EventOnUpdate>() };
            // This records the script's enabled flag and the body's isKinematic at the moment of
            // pausing, expected to be "False True".
            p.onPause.AddListener(() => got.Add(p.scripts[0].enabled + " " + car.isKinematic));
            car.gameObject.SetActive(true);
            Messenger<string, bool>.Broadcast("Pause", "", true);
            Messenger<string, bool>.Broadcast("Pause", "", false);
            // Recorded after unpausing, the velocity is expected back at 5.
            got.Add(car.velocity.z + "");
            car.gameObject.SetActive(false);
            // The car is inactive again, so without workDisabled this pause adds nothing.
            Messenger<string, bool>.Broadcast("Pause", "", true);
            Assert.Equal("False True 5", Said);
        }

        [Fact]
        public void CashCompareShowsTheBuyButtonThroughWiredRelays()
        {
            PlayScene.Build();
            GameObject buy = new GameObject("Buy");
            // The compare passes for values equal to or above 2000 and drives buy.SetActive.
            // OnStringInt forwards PlayerCash into the compare.
            CompareInt compare = S<CompareInt>(c => { c.valueCompare = 2000; c.isEqual = c.isGreat = true; });
            compare.eventBool.eventClass.AddPersistentListener((UnityEngine.Events.UnityAction<bool>)buy.SetActive);
            S<soltaLix.OnStringInt>(l =>
            {
                l.keyValue = new soltaLix.xKeyValue.StringInt { key_ = "PlayerCash" };
                l.eventInt.eventClass.AddPersistentListener((UnityEngine.Events.UnityAction<int>)compare.OnCall);
            });
            // The buy object is expected to be inactive before the change and active once Cash is
            // exactly 2000, which passes only through isEqual.
            bool poor = buy.activeSelf;
            soltaLix.MnSave.ins.player.Cash = 2000;
            Assert.Equal("False True", poor + " " + buy.activeSelf);
        }

        [Fact]
        public void ByteFloatAndStringComparesAndFormatters()
        {
            CompareByte b = S<CompareByte>(x => { x.valueCompare = 200; x.isGreat = true; x.eventBool.eventClass.AddListener(v => got.Add(v)); });
            CompareFloat f = S<CompareFloat>(x => { x.valueCompare = 0.5f; x.isLess = true; x.eventBool.eventClass.AddListener(v => got.Add(v)); });
            CompareString s = S<CompareString>(x => { x.valueCompare = "Taxi"; x.eventBool.eventClass.AddListener(v => got.Add(v)); });
            soltaLix.OnEvent.ToString t = S<soltaLix.OnEvent.ToString>(x => x.eventString.eventClass.AddListener(got.Add));
            AddString add = S<AddString>(x => { x.front = "$"; x.end = "/{0}"; x.eventString.eventClass.AddListener(got.Add); });
            // Only isGreat is set, so 201 passes and the equal 200 fails.
            b.OnCall(201);
            b.OnCall(200);
            // Only isLess is set, so 0.49 passes, and NaN fails because it compares false with
            // every value.
            f.OnCall(0.49f);
            f.OnCall(float.NaN);
            // The string compare is case-sensitive: "Taxi" matches and "taxi" does not.
            s.OnCall("Taxi");
            s.OnCall("taxi");
            // Before a format is set, 3.7 prints as "4". With "D3", 12 and 7 pad to "012" and
            // "007".
            t.FromFloat(3.7f);
            t.format = "D3";
            t.FromInt(12);
            t.FromByte(7);
            // Without arg, the end stays literal, giving "$5/{0}". With arg {"km"}, the
            // placeholder is filled in, giving "$5/km".
            add.OnCall("5");
            add.arg = new[] { "km" };
            add.OnCall("5");
            Assert.Equal("True False True False True False 4 012 007 $5/{0} $5/km", Said);
        }

        [Fact]
        public void MouseAndLifecycleMessagesReachTheirEvents()
        {
            // Subscribes to every public UnityEvent field of a component and records the field's
            // name without its first two characters.
            void Spy(Component c)
            {
                foreach (var f in c.GetType().GetFields())
                    if (f.GetValue(c) is UnityEngine.Events.UnityEvent e) e.AddListener(() => got.Add(f.Name.Substring(2)));
            }
            EventOnMouse mouse = Make<EventOnMouse>();
            Spy(mouse);
            // SendMessage drives the seven mouse callbacks in this order, and each produces its
            // own entry.
            foreach (string m in new[] { "Enter", "Over", "Down", "Drag", "Up", "UpAsButton", "Exit" }) mouse.SendMessage("OnMouse" + m);
            // The expected "Awake Enable" after the mouse entries show that EventOnSingle's
            // lifecycle events are heard once Spy has hooked them.
            EventOnSingle single = S<EventOnSingle>(Spy);
            EventOnUpdate update = Make<EventOnUpdate>();
            update.onCondition.AddListener(() => got.Add("U"));
            Make<EventOnStart>().onCondition.AddListener(() => got.Add("S"));
            // Start fires once ("S"). The update event is expected three times in this run and not
            // at all once it is disabled.
            Host.Run(0.06f);
            update.enabled = false;
            Host.Run(0.06f);
            single.OnCall();
            // Destroying the object fires Disable and then Destroy once the frame runs.
            Object.Destroy(single.gameObject);
            Host.Frame();
            Assert.Equal("MouseEnter MouseOver MouseDown MouseDrag MouseUp MouseUpAsButton MouseExit Awake Enable Start S U U U Call Disable Destroy", Said);
        }

        [Fact]
        public void PhysicsEventCountsOverlapsByNameThenTag()
        {
            BoxCollider zone = new GameObject().AddComponent<BoxCollider>();
            zone.isTrigger = true;
            EventOnPhysics e = zone.gameObject.AddComponent<EventOnPhysics>();
            // Overlaps count only from objects named "Taxi" or tagged "Player", and the bus
            // matches neither.
            e.otherName = "Taxi";
            e.otherTag = "Player";
            e.onEnter.AddListener(() => got.Add("in"));
            e.onExit.AddListener(() => got.Add("out"));
            Rigidbody[] cars = { Body("Taxi", 0), Body("Van", 0, "Player"), Body("Bus", 0) };
            foreach (Rigidbody r in cars) r.gameObject.AddComponent<BoxCollider>();
            // All three cars start inside, so Taxi by name and Van by tag give "in in". Moving the
            // Taxi out leaves the Van inside, so no "out" comes yet. Only moving the Van, the last
            // match, fires onExit.
            Host.Frame();
            cars[0].position = new Vector3(0, 0, 100);
            Host.Frame();
            got.Add("|");
            cars[1].position = new Vector3(0, 0, 100);
            Host.Frame();
            Assert.Equal("in in | out", Said);
        }
    }
}
