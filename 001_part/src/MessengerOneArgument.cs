/*
 * Routes events that carry one argument of type T by name, using the dictionary in
 * MessengerInternal.eventTable that the other Messenger classes share. Listeners are added to or
 * removed from the entry after MessengerInternal's checks. Broadcast passes arg1 to the delegate
 * in that entry. The overload without a mode uses MessengerInternal.DEFAULT_MODE.
 */
using System;
using System.Collections.Generic;
static public class Messenger<T>
{
	static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;

	static public void AddListener(string eventType, Callback<T> handler)
	{
		MessengerInternal.OnListenerAdding(eventType, handler);
		eventTable[eventType] = (Callback<T>)eventTable[eventType] + handler;
	}

	static public void RemoveListener(string eventType, Callback<T> handler)
	{
		MessengerInternal.OnListenerRemoving(eventType, handler);
		eventTable[eventType] = (Callback<T>)eventTable[eventType] - handler;
		MessengerInternal.OnListenerRemoved(eventType);
	}

	static public void Broadcast(string eventType, T arg1)
	{
		Broadcast(eventType, arg1, MessengerInternal.DEFAULT_MODE);
	}
	static public void Broadcast(string eventType, T arg1, MessengerMode mode)
	{
		MessengerInternal.OnBroadcasting(eventType, mode);

		Delegate d;
		if (eventTable.TryGetValue(eventType, out d))
		{
			// This is null when the entry was added with another argument type or count, and the
			// broadcast then throws below.
			Callback<T> callback = d as Callback<T>;

			if (callback != null)
			{
				callback(arg1);
			}
			else
			{
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			}
		}
	}
}
