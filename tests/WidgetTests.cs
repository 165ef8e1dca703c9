/*
 * Tests UI and gameplay helper components by building each one on new GameObjects, calling its
 * public methods and comparing the resulting active flags, text or values with expected ones. Two
 * helpers shorten the checks. Objects makes numbered GameObjects, and Active turns a list of
 * objects into one string of 1s and 0s in argument order, so a single comparison checks several
 * objects. Several tests save a midway value in a local and assert it together with the final
 * state at the end.
 */
using System;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using soltaLix;
using soltaLix.Tool;
using soltaLix.xProject;
using Xunit;


namespace Game.Tests
{
    /// <summary>Popups, the debug console, pages and the small UI, animator and agent wrappers.</summary>
    public class WidgetTests : Bench
    {
        /// <summary>
        /// Objects are named G0, G1 and so on; n of zero gives an empty array.
        /// </summary>
        private static GameObject[] Objects(int n) { return Enumerable.Range(0, n).Select(i => new GameObject("G" + i)).ToArray(); }

        /// <summary>
        /// One character per object, '1' when activeSelf is true, so an active a and a hidden b
        /// give "10"; no arguments give "".
        /// </summary>
        private static string Active(params GameObject[] array) { return string.Concat(array.Select(g => g.activeSelf ? "1" : "0")); }

        [Fact]
        public void PopupShowsTheCashBarAndEachCallbackFiresOnce()
        {
            PlayScene.Build();
            string said = "";
            MnPopup popup = S<MnPopup>(p =>
            {
                p.refWindow = new GameObject();
                p.refWindowAccept = new GameObject();
                p.refBar = new GameObject();
                // The bar starts hidden, so its '1' in the final check shows that the popup turned
                // it on.
                p.refBar.SetActive(false);
                p.textHeaderBar = Make<Text>();
                p.refMini = new GameObject();
            });
            // A cash gain of 50 is expected to appear in the popup header as "+50$".
            MnPlayer.ins.AddCash(50);
            Assert.Equal("+50$", popup.textHeaderBar.text);
            popup.ShowWindow();
            // Read before any callback is assigned; it is expected to be false, so the accept
            // button stays hidden while onAcceptWindow is null.
            bool withoutAccept = popup.refWindowAccept.activeSelf;
            MnPopup.onAcceptWindow = () => said += "accept ";
            MnPopup.onDeclineWindow = () => said += "decline ";
            MnPopup.onAcceptBar = () => said += "bar ";
            MnPopup.onAcceptMini = () => said += "mini ";
            popup.ShowWindow();
            // Each handler runs twice, yet the expected string has each callback once and no
            // decline at all after the accept.
            for (int i = 0; i < 2; i++) { popup.OnAcceptWindow(); popup.OnDeclineWindow(); popup.OnAcceptBar(); popup.OnAcceptMini(); }
            Assert.Equal("0111", (withoutAccept ? "1" : "0") + Active(popup.refBar, popup.refWindow, popup.refWindowAccept));
            Assert.Equal("accept bar mini ", said);
        }

        [Fact]
        public void DebugConsoleShowsLogsByTypeAndKeepsTheTextCapped()
        {
            // With warning false, the LogWarning below must not reach the text.
            MnDebug debug = S<MnDebug>(d => { d.textDebug = Make<Text>(); d.warning = false; });
            Debug.Log("shown");
            Debug.LogWarning("hidden");
            // Each shown message is expected to be prefixed with a newline.
            Assert.Equal("\nshown", debug.textDebug.text);
            // Thirty lines of 42 characters plus a newline would total 1290 characters. The text
            // is expected to stay between 850 and 1000 and still end with the newest line, so the
            // oldest lines are dropped.
            for (int i = 0; i < 30; i++) MnDebug.Log(i.ToString("D2") + new string('.', 40));
            Assert.InRange(debug.textDebug.text.Length, 850, 1000);
            Assert.EndsWith("29" + new string('.', 40), debug.textDebug.text);
            // With trace on, more text is expected after the error message itself, so the check is
            // for "\nbad\n" as a prefix.
            debug.trace = true;
            debug.textDebug.text = "";
            Debug.LogError("bad");
            Assert.StartsWith("\nbad\n", debug.textDebug.text);
            // Once the component is disabled, messages no longer reach the text.
            debug.enabled = false;
            Debug.Log("after");
            Assert.DoesNotContain("after", debug.textDebug.text);
        }

        [Fact]
        public void OfferTimerCountsDownAndHidesItsTargetAfterTheDeadline()
        {
            OfferTimer open = S<OfferTimer>(t => { t.gameObject.AddComponent<Text>(); t.target = new GameObject(); });
            // An endHour of -48 puts the deadline in the past, so the timer text is expected to
            // show negative parts.
            OfferTimer late = S<OfferTimer>(t => { t.gameObject.AddComponent<Text>(); t.target = new GameObject(); t.endHour = -48; });
            Host.Run(0.1f);
            // The open timer's deadline is expected to be 04:00 tomorrow. Its text is parsed as
            // hours:minutes:seconds and may be up to two seconds under or one second over, because
            // the clock moves while the test runs.
            TimeSpan left = DateTime.Today.AddDays(1).AddHours(4) - DateTime.Now;
            int[] hms = Array.ConvertAll(open.GetComponent<Text>().text.Split(':'), int.Parse);
            Assert.InRange(hms[0] * 3600 + hms[1] * 60 + hms[2], left.TotalSeconds - 2, left.TotalSeconds + 1);
            Assert.Matches(@"^-\d\d:-?\d\d:-?\d\d$", late.GetComponent<Text>().text);
            // "10" means the open timer's target stays visible and the expired timer's target is
            // hidden.
            Assert.Equal("10", Active(open.target, late.target));
        }

        [Fact]
        public void PagesArraysAndActivatorsSwitchTheirObjects()
        {
            RefPage pages = S<RefPage>(p => { p.page = Objects(3); p.buttonPrev = new GameObject(); p.buttonNext = new GameObject(); });
            // Two steps forward reach the last of three pages, giving "001"; prev is shown and
            // next is hidden.
            pages.AddPage(1);
            pages.AddPage(1);
            Assert.Equal("00110", Active(pages.page) + Active(pages.buttonPrev, pages.buttonNext));
            // Two steps back return to the first page, where only next is shown.
            pages.AddPage(-2);
            Assert.Equal("01", Active(pages.buttonPrev, pages.buttonNext));

            RefGameObjectArray stars = S<RefGameObjectArray>(r => { r.refGameObject = Objects(3); r.valueMax = 10; r.valueCurrent = 4; });
            Host.Frame();
            // The expected "010" shows one object, the middle one, for a value of 4 out of 10 over
            // three objects.
            string start = Active(stars.refGameObject);
            // Subtracting 2.7 from 4 is expected to leave valueCurrent at 2.
            stars.AddFloat(-2.7f);
            Assert.Equal(2, stars.valueCurrent);
            // Adding 20 goes past valueMax, and only the last object is expected to be on ("001").
            stars.AddInt(20);
            Assert.Equal("010001", start + Active(stars.refGameObject));

            GameObject both = new GameObject();
            // The object that sits in both lists shows which list is applied last.
            ToggleObjects toggle = S<ToggleObjects>(t => { t.true_ = new[] { new GameObject(), both }; t.false_ = new[] { new GameObject(), both }; });
            toggle.Toggle();
            string off = Active(toggle.true_[0], toggle.false_[0], both);
            toggle.SetStatus(true);
            // Toggle gives "011" and SetStatus(true) gives "100", so the shared object always ends
            // as the false_ list sets it.
            Assert.Equal("011100", off + Active(toggle.true_[0], toggle.false_[0], both));

            // The second object is in both lists; the result "10" shows that deactivation runs
            // after activation.
            TargetActivator activator = S<TargetActivator>(a => { a.activate = Objects(2); a.deactivate = new[] { a.activate[1] }; });
            foreach (GameObject g in activator.activate) g.SetActive(false);
            activator.Both();
            Assert.Equal("10", Active(activator.activate));
        }

        [Fact]
        public void SliderAndValueMappersDriveScaleOutputAndAngle()
        {
            Slider slider = Make<Slider>();
            SliderFgScale fg = S<SliderFgScale>(s => s.slider = slider);
            slider.value = 0.25f;
            // Because maxOut is below minOut, the mapping is inverted: 2.5 of 10 gives 1 + 0.25 ×
            // (−1 − 1) = 0.5. An input of 12 is past maxIn and is expected to clamp to −1.
            NormalizeValue n = S<NormalizeValue>(x => { x.maxIn = 10; x.minOut = 1; x.maxOut = -1; });
            n.LerpTo(2.5f);
            float inside = n.output;
            n.LerpTo(12);
            NormalizedAngle angle = S<NormalizedAngle>(a => a.minMax = new Vector2(-90, 90));
            // 0.75 of the way from −90 to 90 is 45 degrees; a normal of 2 is expected to clamp to
            // 90.
            angle.SetNormal(0.75f);
            float z = angle.transform.localEulerAngles.z;
            angle.SetNormal(2);
            // Values are rounded to three places so float error cannot break the match.
            Assert.Equal(new[] { -0.5f, 0.5f, -1, 45, 90 }, new[] { fg.transform.localScale.y, inside, n.output, z, angle.transform.localEulerAngles.z }.Select(v => (float)Math.Round(v, 3)));
        }

        [Fact]
        public void WrappersPassValuesToTheirTargets()
        {
            int clicks = 0;
            xButton button = S<xButton>(b => b.target = Make<Button>());
            // OnClick is expected to fire the listeners even though the button is not
            // interactable, so clicks reaches 1.
            button.target.interactable = false;
            button.target.onClick.AddListener(() => clicks++);
            button.OnClick();
            xSlider slider = S<xSlider>(s => s.target = Make<Slider>());
            slider.AddValue(0.7f);
            // Two steps of 0.7 are expected to stop at 1, not reach 1.4.
            slider.AddValue(0.7f);
            xImage image = S<xImage>(i => { i.target = Make<Image>(); i.fillMultiplier = 0.5f; });
            // 0.6 × a fillMultiplier of 0.5 gives 0.3.
            image.Fill(0.6f);
            xGameObject toggle = S<xGameObject>(t => t.target = new GameObject());
            toggle.ToggleActive();
            xSpriteRenderer sprite = S<xSpriteRenderer>(s => s.target = Make<SpriteRenderer>());
            sprite.SetColor(Color.red);
            // Volume 0.5 is expected to become 0.6, which is 0.2 + 0.5 × (1 − 0.2). Pitch 1.5
            // gives 0.5 + 1.5 × (2 − 0.5) = 2.75, so the pitch input is not clamped to 1.
            xAudioSource audio = S<xAudioSource>(a => { a.target = Make<AudioSource>(); a.volumeMin = 0.2f; a.pitchMin = 0.5f; a.pitchMax = 2; });
            audio.Volume(0.5f);
            audio.Pitch(1.5f);
            Animator animator = Make<Animator>();
            S<AnimatorSetBool>(a => { a.animator = animator; a.key = "Open"; }).Set(true);
            S<AnimatorSetFloat>(a => { a.animator = animator; a.key = "Speed"; }).Set(0.4f);
            Assert.Equal(new object[] { 1, 1f, 0.3f, false, Color.red, 0.6f, 2.75f, true, 0.4f },
                new object[] { clicks, slider.target.value, (float)Math.Round(image.target.fillAmount, 4), toggle.target.activeSelf, sprite.target.color,
                    (float)Math.Round(audio.target.volume, 4), audio.target.pitch, animator.GetBool("Open"), animator.GetFloat("Speed") });
        }

        [Fact]
        public void AgentsHeadForTheirTargets()
        {
            Transform goal = new GameObject("Goal").transform;
            goal.position = new Vector3(0, 0, 10);
            xNavMeshAgent planner = S<xNavMeshAgent>(p => { p.target = p.gameObject.AddComponent<NavMeshAgent>(); p.target.enabled = false; });
            planner.SetTarget(goal);
            xNavMeshAgentDestination follow = S<xNavMeshAgentDestination>(f =>
            {
                f.navMeshAgent = f.gameObject.AddComponent<NavMeshAgent>();
                f.navMeshAgent.enabled = f.enabled = false;
                f.updatePosition = true;
                f.onStart.eventClass.AddListener(() => goal.name = "Started");
            });
            // The goal moves after this call. Reaching x −10 shows that the follower tracks the
            // transform's current position and, with updatePosition on, moves its own transform.
            follow.Destination(goal);
            Host.Run(1);
            Assert.Equal(Vector3.zero, planner.transform.position);
            // The planner's transform stays at the origin while its agent's nextPosition moves 3.5
            // along z toward the goal.
            Assert.Equal(3.5f, planner.target.nextPosition.z, 2);
            goal.position = new Vector3(-10, 0, 0);
            Host.Run(10);
            // The onStart listener renamed the goal, which shows that the start event fired.
            Assert.Equal("Started", goal.name);
            Assert.Equal(-10, follow.transform.position.x, 2);
        }

        [Fact]
        public void AnimatorIKPinsHandsAndFeetToTheirPoints()
        {
            // Each point sits at height 1 at the given x. The asserts expect the first point of
            // each pair to be the left limb and the second the right.
            Transform[] Points(params float[] x) => x.Select(v => { Transform t = new GameObject().transform; t.position = new Vector3(v, 1, 0); return t; }).ToArray();
            Animator animator = S<Animator>(a => a.runtimeAnimatorController = new RuntimeAnimatorController("Seated", 0));
            AnimatorIK ik = animator.gameObject.AddComponent<AnimatorIK>();
            ik.handPoints = Points(-1, 1);
            ik.footPoints = Points(-2, 2);
            ik.handsReach = 0.8f;
            Host.Frame();
            Assert.Equal(new Vector3(1, 1, 0), animator.GetIKPosition(AvatarIKGoal.RightHand));
            Assert.Equal(new Vector3(-2, 1, 0), animator.GetIKPosition(AvatarIKGoal.LeftFoot));
            // handsReach is expected to set the right foot's rotation weight too.
            Assert.Equal(0.8f, animator.GetIKRotationWeight(AvatarIKGoal.RightFoot));
        }
    }
}
