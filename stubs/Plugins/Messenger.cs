// Stand-in for the Messenger plug-in (a static event table keyed by name): AddListener,
// RemoveListener, Broadcast. A broadcast with no listener does nothing.
using System;
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg1);

public static class Messenger
{
    static readonly Dictionary<string, Callback> table = new Dictionary<string, Callback>();

    public static void AddListener(string eventType, Callback handler)
    {
        Callback d;
        table.TryGetValue(eventType, out d);
        table[eventType] = d + handler;
    }

    public static void RemoveListener(string eventType, Callback handler)
    {
        Callback d;
        if (table.TryGetValue(eventType, out d)) table[eventType] = d - handler;
    }

    public static void Broadcast(string eventType)
    {
        Callback d;
        if (table.TryGetValue(eventType, out d) && d != null) d();
    }
}

public static class Messenger<T>
{
    static readonly Dictionary<string, Callback<T>> table = new Dictionary<string, Callback<T>>();

    public static void AddListener(string eventType, Callback<T> handler)
    {
        Callback<T> d;
        table.TryGetValue(eventType, out d);
        table[eventType] = d + handler;
    }

    public static void RemoveListener(string eventType, Callback<T> handler)
    {
        Callback<T> d;
        if (table.TryGetValue(eventType, out d)) table[eventType] = d - handler;
    }

    public static void Broadcast(string eventType, T arg1)
    {
        Callback<T> d;
        if (table.TryGetValue(eventType, out d) && d != null) d(arg1);
    }
}
