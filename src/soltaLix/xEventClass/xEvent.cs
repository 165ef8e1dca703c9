// [ RULES ] ==================================================================================================
//  = This file must contains only class def and method def
//  = only xEvent.cs can call this class
//  = Not for any implementation
namespace soltaLix.xEventClass
{
	using System;
	using UnityEngine;
	using UnityEngine.Events;

	/// <summary>
	/// Serializable wrapper, so the event can sit as a nested field in the Inspector. Invoke only
	/// forwards to the held event.
	/// </summary>
	[Serializable]
	public class EventUnity
	{
		public UnityEvent eventClass;
		public void Invoke()
		{
			this.eventClass.Invoke();
		}
	}
	/// <summary>
	/// Same forwarding as EventUnity; the Vector2 argument is passed through unchanged.
	/// </summary>
	[Serializable]
	public class EventVector2
	{
		public soltaLix.xEvent.EventVector2 eventClass;
		public void Invoke(Vector2 arg0)
		{
			this.eventClass.Invoke(arg0);
		}
	}
	[Serializable]
	public class EventVector3
	{
		public xEvent.EventVector3 eventClass;
		public void Invoke(Vector3 arg0)
		{
			this.eventClass.Invoke(arg0);
		}
	}
	/// <summary>
	/// Vector4 variant; the argument is passed through as given.
	/// </summary>
	[Serializable]
	public class EventVector4
	{
		public xEvent.EventVector4 eventClass;
		public void Invoke(Vector4 arg0)
		{
			this.eventClass.Invoke(arg0);
		}
	}
}
