using System;
using UnityEngine;

using GooglePlayGames.BasicApi.Multiplayer;

namespace soltaLix
{
	/// <summary>
	/// Follows the turn-based match that MnPlayService hands over and turns its state into the
	/// match and turn actions that the OnMatch*/OnTurn* relays listen to.
	/// </summary>
	public class MnTurnMatch : Singleton<MnTurnMatch>
	{
		/// <summary>
		/// Set by MnPlayService before onTurnMatchGot fires. shouldAutoLaunch is true when the
		/// player picked the match in the Play Games inbox, so the game opens it at once.
		/// </summary>
		public static bool shouldAutoLaunch;
		public static TurnBasedMatch match;

		/// <summary>
		/// The empty starts need no null check.
		/// </summary>
		public static Action onMatchClear = delegate {};
		public static Action onMatchFinish = delegate {};
		public static Action onMatchLeave = delegate {};
		public static Action onMatchStart = delegate {};
		public static Action onTurnEnd = delegate {};
		public static Action onTurnOther = delegate {};
		public static Action onTurnStart = delegate {};
		public static Action onTurnYour = delegate {};

		/// <summary>
		/// Variant of the match followed last; kept after a clear so the clear relays can still
		/// compare it.
		/// </summary>
		[NonSerialized] public uint variant;

		private string matchId;
		private bool isMyTurn;

		private void OnEnable()
		{
			MnPlayService.onTurnMatchGot += OnTurnMatchGot;
		}

		private void OnDisable()
		{
			MnPlayService.onTurnMatchGot -= OnTurnMatchGot;
		}

		private void OnTurnMatchGot()
		{
			if(ins != this)
				return;

			if(match == null)
			{
				Clear();
				return;
			}

			variant = match.Variant;

			// A finished or abandoned match ends here and is cleared.
			switch(match.Status)
			{
			case TurnBasedMatch.MatchStatus.Complete:
				onMatchFinish();
				Clear();
				return;
			case TurnBasedMatch.MatchStatus.Cancelled:
			case TurnBasedMatch.MatchStatus.Expired:
			case TurnBasedMatch.MatchStatus.Deleted:
				onMatchLeave();
				Clear();
				return;
			}

			// An update of the followed match keeps it; any other id starts a new one.
			if(match.MatchId != matchId)
			{
				matchId = match.MatchId;
				isMyTurn = false;
				onMatchStart();
			}

			switch(match.TurnStatus)
			{
			case TurnBasedMatch.MatchTurnStatus.MyTurn:
				isMyTurn = true;
				onTurnYour();
				// Opened from the inbox: the player's turn begins now.
				if(shouldAutoLaunch)
					onTurnStart();
				break;
			case TurnBasedMatch.MatchTurnStatus.TheirTurn:
				// The turn passed from this player to another one.
				if(isMyTurn)
					onTurnEnd();
				isMyTurn = false;
				onTurnOther();
				break;
			}
		}

		private void Clear()
		{
			match = null;
			matchId = null;
			isMyTurn = false;
			onMatchClear();
		}
	}
}
