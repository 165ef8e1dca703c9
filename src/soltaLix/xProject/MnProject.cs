/*
 * Tracks driving statistics per mission and per day. MissionOnFinish scores the mission, reports
 * the score, blends the long-term star rating, pays the net cash and publishes the totals.
 * NewMission adds the mission counters to the day totals and clears them, so it must come after
 * MissionOnFinish. NewDay runs NewMission and then clears the day totals.
 */
using UnityEngine;
using soltaLix.Asset;

namespace soltaLix.xProject {
//--------------------------------------------------------------------------------
	public class MnProject : Singleton<MnProject> {
		public GameObject audioSourceEffect;
		public int crash;
		public int crashDay;
		public int redLight;
		public int redLightDay;
		public int cashPenalty;
		public int cashPenaltyDay;
		public float distance;
		public float distanceDay;
		public float speedMax;
		public float speedMaxDay;
		public float passengerStar;
		public float playerStar;
		public float missionCountDay;
		public int missionCash;
		public int totalIncome;
		public int missionCashNet;
		public int totalIncomeNet;
//--------------------------------------------------------------------------------
		private void Start() {
			// The player rating starts at 3 when nothing has been stored yet.
			playerStar = PlayerPrefs.GetFloat("PlayerStar", 3F);
			OnStringInt.GetPair("PlayerStar").Set(Mathf.RoundToInt(playerStar));
		}
//--------------------------------------------------------------------------------
		public void MissionOnFinish() {
			missionCountDay++;
			passengerStar = 4;
			passengerStar -= crash * 1f;
			passengerStar -= redLight * .1f;
			passengerStar += distance * .01f;
			passengerStar += speedMax * .01f;
			// Example: 0 crashes, 5 red lights, distance 50, top speed 40 gives 4 - 0.5 + 0.5 +
			// 0.4 = 4.4. Results are clamped to 0..5.
			passengerStar = Mathf.Clamp(passengerStar, 0, 5);
			// Reported in hundredths, two decimals kept, so 4.73 reports 473.
			Singleton<MnSocial>.ins.ReportScore("Leaderboard", (long)System.Math.Round(passengerStar * 100));
			// Moves 10% toward this mission's score: 3 and 4.4 give 3.14.
			playerStar = Mathf.Lerp(playerStar, passengerStar, .1f);
			PlayerPrefs.SetFloat("PlayerStar", playerStar);
			PlayerPrefs.Save();
			// Each crash costs 10 and each red light 1. With 2 crashes, 5 red lights and
			// missionCash 20, the net is -5, which is clamped to 0.
			cashPenalty = crash * 10 + redLight;
			missionCashNet = missionCash - cashPenalty;
			if (missionCashNet < 0) missionCashNet = 0;
			Singleton<MnPlayer>.ins.AddCash(missionCashNet);
			totalIncome += missionCash;
			OnStringString.GetPair("TotalIncome").Set("$" + totalIncome);
			totalIncomeNet += missionCashNet;
			OnStringString.GetPair("TotalIncomeNet").Set("$" + totalIncomeNet);
			OnStringInt.GetPair("PassengerStar").Set(Mathf.RoundToInt(passengerStar));
			OnStringInt.GetPair("PlayerStar").Set(Mathf.RoundToInt(playerStar));
			// The day penalty shown here does not include this mission's penalty yet; NewMission
			// adds it.
			OnStringString.GetPair("CashPenaltyDay").Set("$" + cashPenaltyDay);
			OnStringString.GetPair("MissionCountDay").Set(missionCountDay.ToString());
		}
//--------------------------------------------------------------------------------
		public void NewMission() {
			crashDay += crash;
			redLightDay += redLight;
			cashPenaltyDay += cashPenalty;
			distanceDay += distance;
			// The day keeps the highest mission top speed rather than a sum.
			if (speedMaxDay < speedMax) speedMaxDay = speedMax;
			crash = 0;
			redLight = 0;
			cashPenalty = 0;
			distance = 0;
			speedMax = 0;
			// Each mission starts from the same 4-star baseline that MissionOnFinish scores from.
			passengerStar = 4;
			missionCash = 0;
			missionCashNet = 0;
		}
//--------------------------------------------------------------------------------
		public void NewDay() {
			NewMission();
			crashDay = 0;
			redLightDay = 0;
			cashPenaltyDay = 0;
			distanceDay = 0;
			speedMaxDay = 0;
			missionCountDay = 0;
			totalIncome = 0;
			totalIncomeNet = 0;
		}
//--------------------------------------------------------------------------------
	}
//--------------------------------------------------------------------------------
}
