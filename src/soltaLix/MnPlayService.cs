/*
 * Sets up the Google Play Games platform when the singleton starts and passes its invitation and
 * turn-based match callbacks on to static actions that other code subscribes to. Init puts both
 * handlers into the client configuration before the platform is activated. Each invitation or
 * match is stored in a static field, here or on MnTurnMatch, before its action fires, so
 * subscribers can read it inside the callback.
 */
using UnityEngine;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;

namespace soltaLix
{
	public class MnPlayService : Singleton<MnPlayService>
	{
		public bool isDebug;

		/// <summary>
		/// Starting each action as an empty delegate lets it be invoked with no null check even
		/// when nothing has subscribed.
		/// </summary>
		public static System.Action onInvitationReceive = delegate {};
		public static System.Action onInvitationAccept = delegate {};
		public static System.Action onInvitationDecline = delegate {};

		public static System.Action onTurnMatchGot = delegate {};

		void Start()
		{
			Init();
		}

		void Init()
		{
			Debug.Log("MnPlayService Init");

			PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
				.WithInvitationDelegate(OnInvitationReceive)
				.WithMatchDelegate(OnTurnMatchGot)
				.Build();
			
			PlayGamesPlatform.InitializeInstance(config);
			// Plugin logging follows the inspector isDebug flag.
			PlayGamesPlatform.DebugLogEnabled = isDebug;
			PlayGamesPlatform.Activate();
		}

		public void ShowLeaderboardUI(string id)
		{
			PlayGamesPlatform.Instance.ShowLeaderboardUI(id);
		}

		public void ShowAchievementsUI(string id)
		{
			PlayGamesPlatform.Instance.ShowAchievementsUI();
		}

		// INVITATION

		public static bool shouldAutoAccept;
		public static Invitation invitation;

		/// <summary>
		/// Invitation callback from the plugin: stores the invitation, notifies subscribers, then
		/// accepts automatically when the plugin asks for it.
		/// </summary>
		static void OnInvitationReceive(Invitation invitationCome, bool shouldAutoAcceptCome)
		{
			Debug.Log("OnInvitationReceive: " + shouldAutoAcceptCome);

			shouldAutoAccept = shouldAutoAcceptCome;
			invitation = invitationCome;

			onInvitationReceive();

			// Accepting here only fires onInvitationAccept. The decline path runs only when other
			// code calls OnInvitationDecline.
			if(shouldAutoAccept)
			{
				OnInvitationAccept();
			}
		}

		static void OnInvitationAccept()
		{
			Debug.Log("OnInvitationAccept");

			onInvitationAccept();
		}

		public static void OnInvitationDecline()
		{
			Debug.Log("OnInvitationDecline");

			onInvitationDecline();
		}

		// MATCH

		static void OnTurnMatchGot(TurnBasedMatch turnMatchGot, bool shouldAutoLaunchCome)
		{
			Debug.Log("OnTurnMatchGot: " + shouldAutoLaunchCome);

			// Stored before onTurnMatchGot fires so that handlers can read the new match.
			MnTurnMatch.shouldAutoLaunch = shouldAutoLaunchCome;
			MnTurnMatch.match = turnMatchGot;

			onTurnMatchGot();
		}
	}
}
