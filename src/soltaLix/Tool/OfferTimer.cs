/*
 * Counts down to endHour o'clock tomorrow, local time, writing hours:minutes:seconds to the
 * sibling Text each frame. Once the time has passed it hides target. Hours come from TotalHours,
 * so they can exceed 24; at 22:30 with endHour 4 the label reads 05:30:00.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace soltaLix.Tool {
	
	public class OfferTimer : MonoBehaviour {
		public GameObject target;
		public int endHour = 4;
		
		Text label;
		
		DateTime endTime;
		TimeSpan remainingTime;
		

		void Awake () {
			label = GetComponent<Text>();
			endTime = DateTime.Today;
			endTime = endTime.AddDays(1);
			endTime = endTime.AddHours (endHour);
		}

		
		void Update () {
			// The check uses the previous frame's span, so on the first frame the default zero
			// span does not hide target.
			if (remainingTime.TotalHours < 0 && target) {
				target.SetActive(false);
			}
			remainingTime = endTime.Subtract (DateTime.Now);
			label.text = string.Format ("{0:00}:{1:00}:{2:00}",(int)remainingTime.TotalHours, remainingTime.Minutes, remainingTime.Seconds);
		}	
	}	
}
