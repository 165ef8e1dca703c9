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
		MessengerTable.Add(eventTable, eventType, handler);
	}

	public static void RemoveListener(string eventType, Callback handler) {
		MessengerTable.Remove(eventTable, eventType, handler);
	}

	public static void Broadcast(string eventType) {
		// The invocation list is immutable, so listeners may add or remove during the call.
		Callback callback = MessengerTable.Get(eventTable, eventType) as Callback;
		if (callback != null) {
			callback();
		}
	}
}

public static class Messenger<T> {
	private static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

	public static void AddListener(string eventType, Callback<T> handler) {
		MessengerTable.Add(eventTable, eventType, handler);
	}

	public static void RemoveListener(string eventType, Callback<T> handler) {
		MessengerTable.Remove(eventTable, eventType, handler);
	}

	public static void Broadcast(string eventType, T arg1) {
		Callback<T> callback = MessengerTable.Get(eventTable, eventType) as Callback<T>;
		if (callback != null) {
			callback(arg1);
		}
	}
}

public static class Messenger<T, U> {
	private static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

	public static void AddListener(string eventType, Callback<T, U> handler) {
		MessengerTable.Add(eventTable, eventType, handler);
	}

	public static void RemoveListener(string eventType, Callback<T, U> handler) {
		MessengerTable.Remove(eventTable, eventType, handler);
	}

	public static void Broadcast(string eventType, T arg1, U arg2) {
		Callback<T, U> callback = MessengerTable.Get(eventTable, eventType) as Callback<T, U>;
		if (callback != null) {
			callback(arg1, arg2);
		}
	}
}

/// <summary>
/// The table work the three Messenger classes share.
/// </summary>
internal static class MessengerTable {
	public static void Add(Dictionary<string, Delegate> table, string eventType, Delegate handler) {
		Delegate current;
		table.TryGetValue(eventType, out current);
		table[eventType] = Delegate.Combine(current, handler);
	}

	public static void Remove(Dictionary<string, Delegate> table, string eventType, Delegate handler) {
		Delegate current;
		if (!table.TryGetValue(eventType, out current)) {
			return;
		}
		current = Delegate.Remove(current, handler);
		if (current == null) {
			table.Remove(eventType);
		} else {
			table[eventType] = current;
		}
	}

	public static Delegate Get(Dictionary<string, Delegate> table, string eventType) {
		Delegate current;
		table.TryGetValue(eventType, out current);
		return current;
	}
}
