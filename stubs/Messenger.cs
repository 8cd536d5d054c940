// Replacement for the event messenger that the game's scripts talk through: listeners are kept by
// event name and called in the order they were added.
using System.Collections.Generic;

public delegate void Callback();

public static class Messenger
{
	static Dictionary<string, Callback> listeners = new Dictionary<string, Callback>();

	public static void AddListener(string eventType, Callback handler)
	{
		listeners.TryGetValue(eventType, out Callback added);
		listeners[eventType] = added + handler;
	}

	/// <summary>
	/// Calls every listener of eventType; with none it does nothing.
	/// </summary>
	public static void Broadcast(string eventType)
	{
		if (listeners.TryGetValue(eventType, out Callback callback))
			callback();
	}
}
