/*
 * Inspector-facing wrapper that forwards screen logging and event logging to the MnAnalytics
 * singleton. Event logging has overloads for string-valued and int-valued parameters.
 */
using UnityEngine;
using UnityEngine.UI;

namespace soltaLix.Tool
{
	public class AnalyticsHelper : MonoBehaviour
	{
		public void LogScreen(string screenName)
		{
			Singleton<MnAnalytics>.ins.LogScreen(screenName);
		}

		public void LogEvent(string eventName, string parameterName, string parameterValue)
		{
			Singleton<MnAnalytics>.ins.LogEvent(eventName, parameterName, parameterValue);
		}

		public void LogEvent(string eventName, string parameterName, int parameterValue)
		{
			Singleton<MnAnalytics>.ins.LogEvent(eventName, parameterName, parameterValue);
		}
	}
}
