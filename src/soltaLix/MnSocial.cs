using UnityEngine;

namespace soltaLix {
	/// <summary>
	/// Reports to the platform's social service (Play Games on Android) through Unity's Social API.
	/// </summary>
	public class MnSocial : Singleton<MnSocial> {
		/// <summary>
		/// id is a key of InfoIdPlatform (MnProject passes "Leaderboard"); a key with no entry is
		/// used as the leaderboard id itself.
		/// </summary>
		public void ReportScore(string id, long score) {
			string idBoard = MnIdPlatform.GetIdPlatform(id);
			if (string.IsNullOrEmpty(idBoard)) idBoard = id;
			Social.ReportScore(score, idBoard, success => {
				Debug.Log("ReportScore " + idBoard + " " + score + ": " + success);
			});
		}
	}
}
