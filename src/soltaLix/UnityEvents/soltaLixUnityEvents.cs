/*
 * Bridges the static match and turn events of MnTurnMatch to EventUnity callbacks assigned in the
 * inspector. Each class hooks one handler to one event through its Register override, which
 * BaseRegister calls, and returns the flag it was given. The handler invokes eventUnity only when
 * variant is zero or equals the current variant of the MnTurnMatch singleton, so zero works as a
 * wildcard. The eight classes differ only in which event they hook.
 */
using UnityEngine;
using UnityEngine.Events;

namespace soltaLix.UnityEvents
{
	/// <summary>
	/// Invokes eventUnity when MnTurnMatch raises onMatchClear.
	/// </summary>
	public class OnMatchClear : BaseRegister
	{
		/// <summary>
		/// Zero matches every variant; any other value must equal the current variant of
		/// MnTurnMatch.
		/// </summary>
		public uint variant;

		public xEventClass.EventUnity eventUnity;

		public OnMatchClear()
		{

		}

		protected override bool Register(bool value)
		{
			if(value)
			{
				// Adding the same handler twice makes it run twice per event, so each
				// Register(true) needs a matching Register(false).
				MnTurnMatch.onMatchClear += OnCall;
			}
			else
			{
				MnTurnMatch.onMatchClear -= OnCall;
			}

			// Echoes the requested state back to the caller.
			return value;
		}

		private void OnCall()
		{
			// Example: variant 2 fires only while the singleton's variant is 2, and variant 0
			// fires every time.
			if(variant == 0 || variant == Singleton<MnTurnMatch>.ins.variant)
				eventUnity.Invoke();
		}
	}

	/// <summary>
	/// Invokes eventUnity on onMatchFinish, with the same variant filter as OnMatchClear.
	/// </summary>
	public class OnMatchFinish : BaseRegister
	{
		public uint variant;

		public xEventClass.EventUnity eventUnity;

		public OnMatchFinish()
		{

		}

		protected override bool Register(bool value)
		{
			if(value)
			{
				MnTurnMatch.onMatchFinish += OnCall;
			}
			else
			{
				MnTurnMatch.onMatchFinish -= OnCall;
			}

			return value;
		}

		private void OnCall()
		{
			if(variant == 0 || variant == Singleton<MnTurnMatch>.ins.variant)
				eventUnity.Invoke();
		}
	}

	/// <summary>
	/// Invokes eventUnity on onMatchLeave, with the same variant filter.
	/// </summary>
	public class OnMatchLeave : BaseRegister
	{
		public uint variant;

		public xEventClass.EventUnity eventUnity;

		public OnMatchLeave()
		{

		}

		protected override bool Register(bool value)
		{
			if(value)
			{
				MnTurnMatch.onMatchLeave += OnCall;
			}
			else
			{
				MnTurnMatch.onMatchLeave -= OnCall;
			}

			return value;
		}

		private void OnCall()
		{
			if(variant == 0 || variant == Singleton<MnTurnMatch>.ins.variant)
				eventUnity.Invoke();
		}
	}

	/// <summary>
	/// Invokes eventUnity on onMatchStart, with the same variant filter.
	/// </summary>
	public class OnMatchStart : BaseRegister
	{
		public uint variant;

		public xEventClass.EventUnity eventUnity;

		public OnMatchStart()
		{

		}

		protected override bool Register(bool value)
		{
			if(value)
			{
				MnTurnMatch.onMatchStart += OnCall;
			}
			else
			{
				MnTurnMatch.onMatchStart -= OnCall;
			}

			return value;
		}

		private void OnCall()
		{
			if(variant == 0 || variant == Singleton<MnTurnMatch>.ins.variant)
				eventUnity.Invoke();
		}
	}

	/// <summary>
	/// Invokes eventUnity on onTurnEnd, with the same variant filter.
	/// </summary>
	public class OnTurnEnd : BaseRegister
	{
		public uint variant;

		public xEventClass.EventUnity eventUnity;

		public OnTurnEnd()
		{

		}

		protected override bool Register(bool value)
		{
			if(value)
			{
				MnTurnMatch.onTurnEnd += OnCall;
			}
			else
			{
				MnTurnMatch.onTurnEnd -= OnCall;
			}

			return value;
		}

		private void OnCall()
		{
			if(variant == 0 || variant == Singleton<MnTurnMatch>.ins.variant)
				eventUnity.Invoke();
		}
	}

	/// <summary>
	/// Invokes eventUnity on onTurnOther, with the same variant filter.
	/// </summary>
	public class OnTurnOther : BaseRegister
	{
		public uint variant;

		public xEventClass.EventUnity eventUnity;

		public OnTurnOther()
		{

		}

		protected override bool Register(bool value)
		{
			if(value)
			{
				MnTurnMatch.onTurnOther += OnCall;
			}
			else
			{
				MnTurnMatch.onTurnOther -= OnCall;
			}

			return value;
		}

		private void OnCall()
		{
			if(variant == 0 || variant == Singleton<MnTurnMatch>.ins.variant)
				eventUnity.Invoke();
		}
	}

	/// <summary>
	/// Invokes eventUnity on onTurnStart, with the same variant filter.
	/// </summary>
	public class OnTurnStart : BaseRegister
	{
		public uint variant;

		public xEventClass.EventUnity eventUnity;

		public OnTurnStart()
		{

		}

		protected override bool Register(bool value)
		{
			if(value)
			{
				MnTurnMatch.onTurnStart += OnCall;
			}
			else
			{
				MnTurnMatch.onTurnStart -= OnCall;
			}

			return value;
		}

		private void OnCall()
		{
			if(variant == 0 || variant == Singleton<MnTurnMatch>.ins.variant)
				eventUnity.Invoke();
		}
	}

	/// <summary>
	/// Invokes eventUnity on onTurnYour, with the same variant filter.
	/// </summary>
	public class OnTurnYour : BaseRegister
	{
		public uint variant;

		public xEventClass.EventUnity eventUnity;

		public OnTurnYour()
		{

		}

		protected override bool Register(bool value)
		{
			if(value)
			{
				MnTurnMatch.onTurnYour += OnCall;
			}
			else
			{
				MnTurnMatch.onTurnYour -= OnCall;
			}

			return value;
		}

		private void OnCall()
		{
			if(variant == 0 || variant == Singleton<MnTurnMatch>.ins.variant)
				eventUnity.Invoke();
		}
	}
}
