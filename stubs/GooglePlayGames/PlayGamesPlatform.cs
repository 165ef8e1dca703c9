// Stand-in for Google Play Games Services (GooglePlayGames plugin): the client configuration
// builder, PlayGamesPlatform, and the turn-based Invitation and TurnBasedMatch. No server and no
// account: invitations and matches come only from the host (PlayGamesPlatform.Instance.Deliver*),
// and the UI calls are recorded instead of shown.
using System.Collections.Generic;
using UnityEngine;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);

    public struct PlayGamesClientConfiguration
    {
        public static readonly PlayGamesClientConfiguration DefaultConfiguration = new Builder().Build();

        private InvitationReceivedDelegate invitationDelegate;
        private MatchDelegate matchDelegate;

        private PlayGamesClientConfiguration(Builder builder)
        {
            invitationDelegate = builder.GetInvitationDelegate();
            matchDelegate = builder.GetMatchDelegate();
        }

        public InvitationReceivedDelegate InvitationDelegate { get { return invitationDelegate; } }
        public MatchDelegate MatchDelegate { get { return matchDelegate; } }

        public class Builder
        {
            private InvitationReceivedDelegate invitationDelegate;
            private MatchDelegate matchDelegate;

            public Builder WithInvitationDelegate(InvitationReceivedDelegate invitationDelegate)
            {
                this.invitationDelegate = invitationDelegate;
                return this;
            }

            public Builder WithMatchDelegate(MatchDelegate matchDelegate)
            {
                this.matchDelegate = matchDelegate;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration(this);
            }

            internal InvitationReceivedDelegate GetInvitationDelegate() { return invitationDelegate; }
            internal MatchDelegate GetMatchDelegate() { return matchDelegate; }
        }
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    public delegate void MatchDelegate(TurnBasedMatch match, bool shouldAutoLaunch);

    public class Invitation
    {
        public enum InvType { TurnBased }

        public Invitation(InvType invType, string invId, int variant) { }
    }

    public class TurnBasedMatch
    {
        public enum MatchStatus { Active, Cancelled, Complete, Expired, Deleted }
        public enum MatchTurnStatus { Complete, MyTurn, TheirTurn }

        private readonly string matchId;
        private readonly MatchTurnStatus turnStatus;
        private readonly MatchStatus matchStatus;
        private readonly uint variant;

        public TurnBasedMatch(string matchId, byte[] data, MatchTurnStatus turnStatus, MatchStatus matchStatus, uint variant)
        {
            this.matchId = matchId;
            this.turnStatus = turnStatus;
            this.matchStatus = matchStatus;
            this.variant = variant;
        }

        public string MatchId { get { return matchId; } }
        public MatchTurnStatus TurnStatus { get { return turnStatus; } }
        public MatchStatus Status { get { return matchStatus; } }
        public uint Variant { get { return variant; } }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private static PlayGamesPlatform instance;
        private static bool debugLogEnabled;

        private readonly PlayGamesClientConfiguration configuration;

        /// <summary>Host record (not part of the plugin): the UIs asked for, e.g. "Leaderboard:id", "Achievements".</summary>
        public readonly List<string> shownUI = new List<string>();

        private static bool activated;

        private PlayGamesPlatform(PlayGamesClientConfiguration configuration)
        {
            this.configuration = configuration;
        }

        /// <summary>Host record (not part of the plugin): true once Activate has run.</summary>
        public static bool Activated { get { return activated; } }

        public static bool DebugLogEnabled
        {
            get { return debugLogEnabled; }
            set { debugLogEnabled = value; }
        }

        /// <summary>The platform; made with the default configuration if nothing was initialised.</summary>
        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null) InitializeInstance(PlayGamesClientConfiguration.DefaultConfiguration);
                return instance;
            }
        }

        /// <summary>The first configuration wins; later calls are ignored, as in the plugin.</summary>
        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (instance != null)
            {
                Debug.LogWarning("PlayGamesPlatform already initialized. Ignoring this call.");
                return;
            }
            instance = new PlayGamesPlatform(configuration);
        }

        public static PlayGamesPlatform Activate()
        {
            PlayGamesPlatform platform = Instance;
            activated = true;
            if (debugLogEnabled) Debug.Log("PlayGamesPlatform activated");
            return platform;
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            shownUI.Add("Leaderboard:" + leaderboardId);
        }

        public void ShowAchievementsUI()
        {
            shownUI.Add("Achievements");
        }

        /// <summary>
        /// Host hook: an invitation arrives from the service. It goes to the invitation delegate
        /// of the configuration; false when there is none.
        /// </summary>
        public bool DeliverInvitation(Invitation invitation, bool shouldAutoAccept)
        {
            InvitationReceivedDelegate target = configuration.InvitationDelegate;
            if (target == null) return false;
            target(invitation, shouldAutoAccept);
            return true;
        }

        /// <summary>
        /// Host hook: a turn-based match update arrives from the service. It goes to the match
        /// delegate of the configuration; false when there is none.
        /// </summary>
        public bool DeliverMatch(TurnBasedMatch match, bool shouldAutoLaunch)
        {
            MatchDelegate target = configuration.MatchDelegate;
            if (target == null) return false;
            target(match, shouldAutoLaunch);
            return true;
        }

        /// <summary>Called by Host.Reset: no platform until the game initialises one again.</summary>
        internal static void ResetState()
        {
            instance = null;
            debugLogEnabled = false;
            activated = false;
        }
    }
}
