// Stand-in for the Messenger plug-in: named events with typed listeners, broadcast to all of them.
using System;
using System.Collections.Generic;

public delegate void Callback<T>(T arg1);

public static class Messenger
{
    static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

    public static void AddListener<T>(string eventType, Callback<T> handler)
    {
        Delegate existing;
        eventTable.TryGetValue(eventType, out existing);
        eventTable[eventType] = Delegate.Combine(existing, handler);
    }

    /// <summary>Calls every listener of the event; an event without listeners is ignored.</summary>
    public static void Broadcast<T>(string eventType, T arg1)
    {
        Delegate listeners;
        if (eventTable.TryGetValue(eventType, out listeners) && listeners != null)
        {
            ((Callback<T>)listeners)(arg1);
        }
    }

    /// <summary>Drops every listener (a scene that goes away calls it).</summary>
    public static void Cleanup()
    {
        eventTable.Clear();
    }
}
