/*
 * Routes events that carry no arguments by name. AddListener adds a Callback to the entry for that
 * name, RemoveListener takes it out, and Broadcast calls whatever delegate the entry holds. The
 * table is the same dictionary as MessengerInternal.eventTable, which the generic Messenger
 * classes also use. MessengerInternal checks each add, remove and broadcast first.
 */
using System;
using System.Collections.Generic;
static public class Messenger
{
	static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;

	static public void AddListener(string eventType, Callback handler)
	{
		MessengerInternal.OnListenerAdding(eventType, handler);
		eventTable[eventType] = (Callback)eventTable[eventType] + handler;
	}

	static public void RemoveListener(string eventType, Callback handler)
	{
		MessengerInternal.OnListenerRemoving(eventType, handler);
		eventTable[eventType] = (Callback)eventTable[eventType] - handler;
		MessengerInternal.OnListenerRemoved(eventType);
	}

	static public void Broadcast(string eventType)
	{
		Broadcast(eventType, MessengerInternal.DEFAULT_MODE);
	}

	static public void Broadcast(string eventType, MessengerMode mode)
	{
		MessengerInternal.OnBroadcasting(eventType, mode);

		Delegate d;
		if (eventTable.TryGetValue(eventType, out d))
		{
			Callback callback = d as Callback;
			if (callback != null)
			{
				callback();
			}
			else
			{
				// Reached when the entry holds a delegate of another signature, such as one added
				// through Messenger<T>.
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			}
		}
	}
}
