/*
 * Fires onTrue or onFalse from the current quality level, once in Awake and again on every
 * MnQuality.onChange until OnDestroy unsubscribes.
 */
using UnityEngine;

namespace soltaLix.Events
{
	/// <summary>
	/// 当画质设置满足要求时执行对应事件
	/// </summary>
	[System.Obsolete("Use OnKeyValue Class")]
	public class EventOnQuality : MonoBehaviour 
	{

		public int targetQuality;
		public UnityEngine.Events.UnityEvent onTrue;
		public UnityEngine.Events.UnityEvent onFalse;

		void Awake () 
		{
			OnQualityChange();
			MnQuality.onChange += OnQualityChange;
		}

		void OnDestroy () 
		{
			MnQuality.onChange -= OnQualityChange;
		}

		void OnQualityChange ()
		{
			// Equal counts as met: with targetQuality 2, a value of 2 fires onTrue and a value of
			// 1 fires onFalse.
			if (Singleton<MnQuality>.ins.valueCurrent < targetQuality) {
				onFalse.Invoke ();
			} else {
				onTrue.Invoke ();
			}
		}
	}
}
