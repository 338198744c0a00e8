// Replacement of the game's Messenger event hub: listeners are kept by event name,
// and a broadcast calls every listener added to that name and not removed.
using System;
using System.Collections.Generic;

public static class Messenger {
    private static readonly Dictionary<string, Delegate> listeners_ = new Dictionary<string, Delegate>();

    public static void AddListener<T>(string event_type, Action<T> handler) {
        AddDelegate(event_type, handler);
    }

    public static void AddListener<T, U>(string event_type, Action<T, U> handler) {
        AddDelegate(event_type, handler);
    }

    public static void RemoveListener<T>(string event_type, Action<T> handler) {
        if (listeners_.ContainsKey(event_type)) {
            listeners_[event_type] = Delegate.Remove(listeners_[event_type], handler);
        }
    }

    public static void Broadcast<T>(string event_type, T arg) {
        (Listeners(event_type) as Action<T>)?.Invoke(arg);
    }

    public static void Broadcast<T, U>(string event_type, T arg1, U arg2) {
        (Listeners(event_type) as Action<T, U>)?.Invoke(arg1, arg2);
    }

    private static void AddDelegate(string event_type, Delegate handler) {
        listeners_[event_type] = Delegate.Combine(Listeners(event_type), handler);
    }

    private static Delegate Listeners(string event_type) {
        Delegate listeners;
        listeners_.TryGetValue(event_type, out listeners);
        return listeners;
    }
}
