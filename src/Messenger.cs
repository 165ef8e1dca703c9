using System;
using System.Collections.Generic;

/// <summary>
/// Keyed broadcast of Callback delegates. Each closed type (Messenger, Messenger&lt;int&gt;,
/// Messenger&lt;string, bool&gt;...) keeps its own table, so a broadcast reaches only the listeners
/// added through the same class under the same key. A broadcast with no listener does nothing.
/// </summary>
public static class Messenger {
	private static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

	public static void AddListener(string eventType, Callback handler) {
		Delegate current;
		eventTable.TryGetValue(eventType, out current);
		eventTable[eventType] = Delegate.Combine(current, handler);
	}

	public static void RemoveListener(string eventType, Callback handler) {
		Delegate current;
		if (!eventTable.TryGetValue(eventType, out current)) {
			return;
		}
		current = Delegate.Remove(current, handler);
		if (current == null) {
			eventTable.Remove(eventType);
		} else {
			eventTable[eventType] = current;
		}
	}

	public static void Broadcast(string eventType) {
		Delegate current;
		if (!eventTable.TryGetValue(eventType, out current)) {
			return;
		}
		// The invocation list is immutable, so listeners may add or remove during the call.
		Callback callback = current as Callback;
		if (callback != null) {
			callback();
		}
	}
}

public static class Messenger<T> {
	private static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

	public static void AddListener(string eventType, Callback<T> handler) {
		Delegate current;
		eventTable.TryGetValue(eventType, out current);
		eventTable[eventType] = Delegate.Combine(current, handler);
	}

	public static void RemoveListener(string eventType, Callback<T> handler) {
		Delegate current;
		if (!eventTable.TryGetValue(eventType, out current)) {
			return;
		}
		current = Delegate.Remove(current, handler);
		if (current == null) {
			eventTable.Remove(eventType);
		} else {
			eventTable[eventType] = current;
		}
	}

	public static void Broadcast(string eventType, T arg1) {
		Delegate current;
		if (!eventTable.TryGetValue(eventType, out current)) {
			return;
		}
		Callback<T> callback = current as Callback<T>;
		if (callback != null) {
			callback(arg1);
		}
	}
}

public static class Messenger<T, U> {
	private static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

	public static void AddListener(string eventType, Callback<T, U> handler) {
		Delegate current;
		eventTable.TryGetValue(eventType, out current);
		eventTable[eventType] = Delegate.Combine(current, handler);
	}

	public static void RemoveListener(string eventType, Callback<T, U> handler) {
		Delegate current;
		if (!eventTable.TryGetValue(eventType, out current)) {
			return;
		}
		current = Delegate.Remove(current, handler);
		if (current == null) {
			eventTable.Remove(eventType);
		} else {
			eventTable[eventType] = current;
		}
	}

	public static void Broadcast(string eventType, T arg1, U arg2) {
		Delegate current;
		if (!eventTable.TryGetValue(eventType, out current)) {
			return;
		}
		Callback<T, U> callback = current as Callback<T, U>;
		if (callback != null) {
			callback(arg1, arg2);
		}
	}
}
