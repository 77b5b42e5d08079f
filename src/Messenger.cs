using System;
using System.Collections.Generic;

/// <summary>
/// Global events without arguments, keyed by name.
/// </summary>
public static class Messenger
{
    private static Dictionary<string, Action> m_events = new Dictionary<string, Action>();

    public static void AddListener(string eventName, Action listener)
    {
        Action listeners;
        m_events.TryGetValue(eventName, out listeners);
        m_events[eventName] = listeners + listener;
    }

    public static void RemoveListener(string eventName, Action listener)
    {
        Action listeners;
        if (m_events.TryGetValue(eventName, out listeners))
        {
            m_events[eventName] = listeners - listener;
        }
    }

    /// <summary>
    /// Calls the listeners added before the dispatch, even if one of them removes another.
    /// </summary>
    public static void DispatchEvent(string eventName)
    {
        Action listeners;
        if (m_events.TryGetValue(eventName, out listeners) && listeners != null)
        {
            listeners();
        }
    }
}
