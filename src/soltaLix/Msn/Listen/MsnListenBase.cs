/*
 * Controls the lifetime of a Messenger subscription for derived listeners. It subscribes on Awake
 * or OnEnable and unsubscribes on OnDestroy, or on OnDisable when workDisabled is false.
 * RegisterBase tracks the current state, so the derived Register runs only when that state
 * changes.
 */
using UnityEngine;

namespace soltaLix.Msn.Listen
{
	public abstract class MsnListenBase : MonoBehaviour
	{
		public string key;
	
		protected abstract void Register(bool value);

		private bool isRegistered;

		public bool workDisabled = true;

		void Awake()
		{
			RegisterBase(true);
		}

		void OnEnable() // call when parent was hide on start
		{
			RegisterBase(true);
		}

		void OnDisable()
		{
			// With the default true, a disabled listener stays subscribed and keeps receiving
			// messages.
			if(workDisabled)
				return;
			
			RegisterBase(false);
		}

		void OnDestroy()
		{
			RegisterBase(false);
		}

		/// <summary>
		/// Lets outside code, such as MsnRegisterChild, subscribe or unsubscribe this listener even
		/// when its own Awake has not run because its object is inactive.
		/// </summary>
		public void SetAwake(bool value)
		{
			if(value)
				Awake();
			else
				OnDestroy();
		}

		private void RegisterBase(bool value)
		{
			// Awake followed by OnEnable calls this twice with true, but this check lets Register
			// run only once, so the handler is never added twice.
			if(isRegistered == value)
				return;
			isRegistered = value;
			
			Register(value);
		}
	}
}
