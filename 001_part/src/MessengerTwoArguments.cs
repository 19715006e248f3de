/*
 * Routes events that carry two arguments of types T and U by name, through the dictionary in
 * MessengerInternal.eventTable that every Messenger class shares. MessengerInternal checks each
 * add and remove before the delegate is combined or removed. Broadcast calls the entry with both
 * arguments and uses DEFAULT_MODE when no mode is given.
 */
using System;
using System.Collections.Generic;
static public class Messenger<T, U>
{
	static Dictionary<string, Delegate> eventTable = MessengerInternal.eventTable;

	static public void AddListener(string eventType, Callback<T, U> handler)
	{
		MessengerInternal.OnListenerAdding(eventType, handler);
		eventTable[eventType] = (Callback<T, U>)eventTable[eventType] + handler;
	}

	static public void RemoveListener(string eventType, Callback<T, U> handler)
	{
		MessengerInternal.OnListenerRemoving(eventType, handler);
		eventTable[eventType] = (Callback<T, U>)eventTable[eventType] - handler;
		MessengerInternal.OnListenerRemoved(eventType);
	}

	static public void Broadcast(string eventType, T arg1, U arg2)
	{
		Broadcast(eventType, arg1, arg2, MessengerInternal.DEFAULT_MODE);
	}

	static public void Broadcast(string eventType, T arg1, U arg2, MessengerMode mode)
	{
		MessengerInternal.OnBroadcasting(eventType, mode);

		Delegate d;
		if (eventTable.TryGetValue(eventType, out d))
		{
			// Gives null when the name holds a delegate of another shape, which throws rather than
			// calling it.
			Callback<T, U> callback = d as Callback<T, U>;

			if (callback != null)
			{
				callback(arg1, arg2);
			}
			else
			{
				throw MessengerInternal.CreateBroadcastSignatureException(eventType);
			}
		}
	}
}
