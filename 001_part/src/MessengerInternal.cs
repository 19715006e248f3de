using System;
using System.Collections.Generic;
/// <summary>
/// The shared half of the Messenger classes: one table of listeners for every arity, and the checks
/// that keep each event name bound to one signature.
/// </summary>
static public class MessengerInternal
{
	static public Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();
	static public readonly MessengerMode DEFAULT_MODE = MessengerMode.DONT_REQUIRE_LISTENER;

	// Gives a new name an empty entry; a known name only takes listeners of its own type.
	static public void OnListenerAdding(string theEventType, Delegate theListener)
	{
		Delegate held;
		if (!eventTable.TryGetValue(theEventType, out held))
		{
			eventTable[theEventType] = null;
		}
		else if (held != null && held.GetType() != theListener.GetType())
		{
			throw new InvalidOperationException(theEventType + " takes " + held.GetType().Name + "; a " + theListener.GetType().Name + " cannot be added.");
		}
	}

	// Only a listener of the held type can be taken from a name that has listeners.
	static public void OnListenerRemoving(string theEventType, Delegate theListener)
	{
		Delegate held;
		if (!eventTable.TryGetValue(theEventType, out held) || held == null)
		{
			throw new InvalidOperationException(theEventType + " has no listeners to remove.");
		}
		if (held.GetType() != theListener.GetType())
		{
			throw new InvalidOperationException(theEventType + " takes " + held.GetType().Name + "; a " + theListener.GetType().Name + " cannot be removed.");
		}
	}

	static public void OnListenerRemoved(string theEventType)
	{
		// The last listener gone drops the entry, so the name may take another signature later.
		if (eventTable[theEventType] == null)
		{
			eventTable.Remove(theEventType);
		}
	}

	// A REQUIRE_LISTENER broadcast fails when the name has no entry.
	static public void OnBroadcasting(string theEventType, MessengerMode theMode)
	{
		if (theMode == MessengerMode.REQUIRE_LISTENER && !eventTable.ContainsKey(theEventType))
		{
			throw new InvalidOperationException(theEventType + " was sent with nobody listening.");
		}
	}

	// The broadcasters throw this when the held listeners take other arguments than theirs.
	static public Exception CreateBroadcastSignatureException(string theEventType)
	{
		return new InvalidOperationException(theEventType + " was sent with arguments its listeners do not take.");
	}
}
