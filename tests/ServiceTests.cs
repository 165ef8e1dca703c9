using System.Collections.Generic;
using Example;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using soltaLix;
using soltaLix.Analytics;
using soltaLix.Events;
using soltaLix.Tool;
using soltaLix.UnityEvents;
using soltaLix.xProject;
using Xunit;

namespace Game.Tests
{
    public class ServiceTests : World
    {
        /// <summary>
        /// Log lines and event names in arrival order; several tests assert the whole list, so
        /// order counts.
        /// </summary>
        private readonly List<string> heard = new List<string>();

        /// <summary>
        /// A known key resolves to its configured id, an unknown key gives null, and an empty key
        /// gives back an empty string.
        /// </summary>
        [Theory]
        [InlineData("AppLovin-key", "test-applovin-key")]
        [InlineData("NoSuchKey", null)]
        [InlineData("", "")]
        public void IdPlatformReadsSettings(string key, string id)
        {
            Make<MnIdPlatform>();
            Assert.Equal(id, MnIdPlatform.GetIdPlatform(key));
        }

        [Fact]
        public void GoogleAnalyticsStartsWithIdsAndLogsScreens()
        {
            PlayScene.Build();
            GoogleAnalyticsV3 tracker = MnGoogleAnalytics.ins.target;

            Make<AnalyticsHelper>().LogScreen("Garage");

            Assert.True(tracker.gameObject.activeSelf);
            Assert.Equal("test-google-analytics-id", tracker.otherTrackingCode);
            Assert.Equal(Application.productName, tracker.productName);
            Assert.Equal(Application.identifier, tracker.bundleIdentifier);
            // The version string joins the configured bundle id, the app version and the platform
            // with " - ".
            Assert.Equal("test-bundle-id - " + Application.version + " - Android", tracker.bundleVersion);
            Assert.Equal(new[] { "Garage" }, tracker.loggedScreens);
        }

        [Fact]
        public void OneSignalStartsAndLogsItsIds()
        {
            // Every log line is recorded, whatever its type, so the ids logged at start-up can be
            // searched.
            Application.logMessageReceived += (text, stack, type) => heard.Add(text);
            Make<MnIdPlatform>();
            Make<MnOneSignal>();
            Host.Frame();

            OSNotification push = new OSNotification();
            Assert.True(OneSignalPush.PushHost.Receive(push));
            Assert.True(push.shown);
            // Find returns the first line with this prefix. If none was logged, user is null and
            // the length check throws; otherwise some id text must follow the prefix.
            string user = heard.Find(t => t.StartsWith("Onesignal userID: "));
            Assert.True(user.Length > "Onesignal userID: ".Length);
            // heard is a list, so this needs an exact element: the token line is expected with
            // nothing after its prefix.
            Assert.Contains("Onesignal pushToken: ", heard);
        }

        [Theory]
        [InlineData(true, "receive accept")]
        [InlineData(false, "receive")]
        public void PlayServiceActivatesAndRelaysInvitations(bool autoAccept, string relayed)
        {
            MnPlayService service = Make<MnPlayService>();
            service.isDebug = true;
            MnPlayService.onInvitationReceive += () => heard.Add("receive");
            MnPlayService.onInvitationAccept += () => heard.Add("accept");
            Host.Frame();
            Invitation invitation = new Invitation(Invitation.InvType.TurnBased, "inv-1", 2);

            // With autoAccept the listeners hear "receive" and then "accept"; without it they hear
            // only "receive".
            PlayGamesPlatform.Instance.DeliverInvitation(invitation, autoAccept);

            Assert.True(PlayGamesPlatform.Activated);
            Assert.True(PlayGamesPlatform.DebugLogEnabled);
            // The delivered instance itself must be kept, not an equal copy.
            Assert.Same(invitation, MnPlayService.invitation);
            Assert.Equal(relayed, string.Join(" ", heard));
        }

        /// <summary>
        /// Creates a relay of type T and reaches its variant and eventUnity fields by reflection.
        /// It sets the variant and records the type name plus the variant, e.g. OnTurnYour2, each
        /// time the event fires. A type that lacks either field makes GetField return null and the
        /// call throw.
        /// </summary>
        private void Relay<T>(uint variant) where T : BaseRegister
        {
            T relay = Make<T>();
            typeof(T).GetField("variant").SetValue(relay, variant);
            ((soltaLix.xEventClass.EventUnity)typeof(T).GetField("eventUnity").GetValue(relay)).eventClass.AddListener(() => heard.Add(typeof(T).Name + variant));
        }

        [Fact]
        public void TurnMatchesDriveRelaysOfTheirVariant()
        {
            Make<MnPlayService>();
            Make<MnTurnMatch>();
            Relay<OnMatchStart>(0);
            Relay<OnTurnYour>(2);
            Relay<OnTurnYour>(3);
            Relay<OnTurnStart>(0);
            Relay<OnTurnEnd>(0);
            Relay<OnTurnOther>(2);
            Relay<OnMatchFinish>(0);
            Relay<OnMatchClear>(2);
            Relay<OnMatchLeave>(0);
            Host.Frame();
            PlayGamesPlatform play = PlayGamesPlatform.Instance;

            // Three deliveries of one match id: my turn with the flag set, their turn, then
            // complete.
            play.DeliverMatch(new TurnBasedMatch("m1", null, TurnBasedMatch.MatchTurnStatus.MyTurn, TurnBasedMatch.MatchStatus.Active, 2), true);
            play.DeliverMatch(new TurnBasedMatch("m1", null, TurnBasedMatch.MatchTurnStatus.TheirTurn, TurnBasedMatch.MatchStatus.Active, 2), false);
            play.DeliverMatch(new TurnBasedMatch("m1", null, TurnBasedMatch.MatchTurnStatus.Complete, TurnBasedMatch.MatchStatus.Complete, 2), false);

            // The exact order is asserted; OnTurnYour with variant 3 and OnMatchLeave must stay
            // silent, and the finished match is cleared.
            Assert.Equal(new[] { "OnMatchStart0", "OnTurnYour2", "OnTurnStart0", "OnTurnEnd0", "OnTurnOther2", "OnMatchFinish0", "OnMatchClear2" }, heard);
            Assert.Null(MnTurnMatch.match);
        }

        [Theory]
        [InlineData("Leaderboard", "test-leaderboard-id")]
        [InlineData("board-7", "board-7")]
        public void SocialReportsScoreToBoard(string key, string board)
        {
            PlayScene.Build();
            MnSocial.ins.ReportScore(key, 4);
            // A named key maps to its configured board id and any other key is used as the board
            // id itself; the local social platform records the pair.
            Assert.Equal(new[] { new KeyValuePair<string, long>(board, 4) }, ((Local)Social.Active).reportedScores);
        }

        [Fact]
        public void QualityFollowsDropdownAndRaisesChange()
        {
            Make<MnQuality>();
            int changes = 0;
            MnQuality.onChange += () => changes++;
            GameObject go = new GameObject("DropdownQuality");
            // Kept inactive while components and options are added; Unity defers Awake and
            // OnEnable of the added components until activation.
            go.SetActive(false);
            Dropdown dropdown = go.AddComponent<Dropdown>();
            dropdown.AddOptions(new List<string>(QualitySettings.names));
            go.AddComponent<DropdownQuality>();
            EventOnQuality high = Make<EventOnQuality>();
            high.targetQuality = 3;
            high.onTrue.AddListener(() => heard.Add("true"));
            high.onFalse.AddListener(() => heard.Add("false"));
            go.SetActive(true);
            Host.Frame();
            Assert.Equal(2, dropdown.value);

            dropdown.value = 4;
            // Choosing an option sets the engine's quality level directly.
            Assert.Equal(4, QualitySettings.GetQualityLevel());
            MnQuality.ins.SetValue(4);
            MnQuality.ins.SetValue(1);

            Assert.Equal(1, dropdown.value);
            Assert.Equal(1, MnQuality.ins.valueCurrent);
            // The level is set three times (4 by the dropdown, then 4 and 1 by SetValue), yet
            // exactly two onChange events are expected. EventOnQuality with target 3 must fire
            // true once, then false once.
            Assert.Equal(2, changes);
            Assert.Equal(new[] { "true", "false" }, heard);
        }
    }
}
