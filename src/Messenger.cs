/*
 * Global event bus keyed by string, in three static classes for callbacks with zero, one or two
 * arguments. Each generic instantiation gets its own table, so Messenger<float> listeners only
 * hear Messenger<float>.Invoke with the same event name. All listeners of one event are combined
 * into a single multicast delegate, and the entry is removed when its last listener goes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);

public static class Messenger
{
	/// <summary>
	/// Maps each event name to a multicast Callback; a null value exists only briefly inside
	/// AddListener, before the first handler is combined in.
	/// </summary>
	private static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

	public static void AddListener(string eventType, Callback handler)
	{
		lock (eventTable)
		{
			if (!eventTable.ContainsKey(eventType))
				eventTable.Add(eventType, null);

			// The cast lets the + operator combine delegates; adding the same handler twice makes
			// it run twice per Invoke.
			eventTable[eventType] = (Callback)eventTable[eventType] + handler;
		}
	}

	public static void RemoveListener(string eventType, Callback handler)
	{
		lock (eventTable)
		{
			if (eventTable.ContainsKey(eventType))
			{
				// Subtraction removes the last matching occurrence of handler; removing a handler
				// that was never added leaves the delegate unchanged.
				eventTable[eventType] = (Callback)eventTable[eventType] - handler;

				// Deleting the emptied key means a later Invoke finds no entry at all.
				if (eventTable[eventType] == null)
					eventTable.Remove(eventType);
			}
		}
	}

	/// <summary>
	/// An unregistered event name does nothing. Listeners run synchronously on the caller's thread,
	/// in the order they were added.
	/// </summary>
	public static void Invoke(string eventType)
	{
		Delegate d;
		if (eventTable.TryGetValue(eventType, out d))
		{
			Callback callback = (Callback)d;
			
			if (callback != null)
				callback();
		}
	}
}

public static class Messenger<T>
{
	private static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

	/// <summary>
	/// Same pattern as the non-generic class; the type argument chooses which static table is used.
	/// </summary>
	public static void AddListener(string eventType, Callback<T> handler)
	{
		lock (eventTable)
		{
			if (!eventTable.ContainsKey(eventType))
				eventTable.Add(eventType, null);

			eventTable[eventType] = (Callback<T>)eventTable[eventType] + handler;
		}
	}

	public static void RemoveListener(string eventType, Callback<T> handler)
	{
		lock (eventTable)
		{
			if (eventTable.ContainsKey(eventType))
			{
				eventTable[eventType] = (Callback<T>)eventTable[eventType] - handler;

				if (eventTable[eventType] == null)
					eventTable.Remove(eventType);
			}
		}
	}

	/// <summary>
	/// Only listeners registered under this exact T receive arg1.
	/// </summary>
	public static void Invoke(string eventType, T arg1)
	{
		Delegate d;
		if (eventTable.TryGetValue(eventType, out d))
		{
			Callback<T> callback = (Callback<T>)d;

			if (callback != null)
				callback(arg1);
		}
	}
}

public static class Messenger<T, U>
{
	private static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

	public static void AddListener(string eventType, Callback<T, U> handler)
	{
		lock (eventTable)
		{
			if (!eventTable.ContainsKey(eventType))
				eventTable.Add(eventType, null);

			eventTable[eventType] = (Callback<T, U>)eventTable[eventType] + handler;
		}
	}

	public static void RemoveListener(string eventType, Callback<T, U> handler)
	{
		lock (eventTable)
		{
			if (eventTable.ContainsKey(eventType))
			{
				eventTable[eventType] = (Callback<T, U>)eventTable[eventType] - handler;

				if (eventTable[eventType] == null)
					eventTable.Remove(eventType);
			}
		}
	}

	/// <summary>
	/// The table is chosen by both T and U, so argument order matters: Messenger&lt;int, float&gt;
	/// and Messenger&lt;float, int&gt; are separate.
	/// </summary>
	public static void Invoke(string eventType, T arg1, U arg2)
	{
		Delegate d;
		if (eventTable.TryGetValue(eventType, out d))
		{
			Callback<T, U> callback = (Callback<T, U>)d;
			
			if (callback != null)
				callback(arg1, arg2);
		}
	}
}
