/*
 * Singleton with the same leaderboard and achievement entry points as MnPlayService, but both
 * bodies are empty and Start only logs a warning.
 */
using UnityEngine;

namespace soltaLix
{
	public class MnGameCenter : Singleton<MnGameCenter>
	{
		public MnGameCenter()
		{

		}

		void Start()
		{
			Debug.LogWarning("!GameCenter");
		}

		public void ShowLeaderboardUI(string id)
		{

		}

		public void ShowAchievementsUI(string id)
		{
			
		}
	}
}
