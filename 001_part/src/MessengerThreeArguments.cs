/*
 * Routes events that carry three arguments of types T, U and V by name. It uses the same
 * dictionary, MessengerInternal.eventTable, as the other Messenger classes, so one name serves
 * only one signature. MessengerInternal checks each add and remove. Broadcast hands all three
 * arguments to the stored delegate and uses DEFAULT_MODE when no mode is given.
 */
using System;
using System.Collections.Generic;
static public class Messenger<T, U, V>
{
	static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;

	static public void AddListener(string eventType, Callback<T, U, V> handler)
	{
		MessengerInternal.OnListenerAdding(eventType, handler);
		eventTable[eventType] = (Callback<T, U, V>)eventTable[eventType] + handler;
	}

	static public void RemoveListener(string eventType, Callback<T, U, V> handler)
	{
		MessengerInternal.OnListenerRemoving(eventType, handler);
		eventTable[eventType] = (Callback<T, U, V>)eventTable[eventType] - handler;
		MessengerInternal.OnListenerRemoved(eventType);
	}

	static public void Broadcast(string eventType, T arg1, U arg2, V arg3)
	{
		Broadcast(eventType, arg1, arg2, arg3, MessengerInternal.DEFAULT_MODE);
	}

	static public void Broadcast(string eventType, T arg1, U arg2, V arg3, MessengerMode mode)
	{
		MessengerInternal.OnBroadcasting(eventType, mode);

		Delegate d;
		if (eventTable.TryGetValue(eventType, out d))
		{
			// A listener stored under this name with another signature makes the cast give null,
			// which throws below.
			Callback<T, U, V> callback = d as Callback<T, U, V>;

			if (callback != null)
			{
				callback(arg1, arg2, arg3);
			}
			else
			{
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			}
		}
	}
}
