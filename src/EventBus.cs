using System.Collections.Generic;

/// <summary>
/// Listeners by event name. Dispatch and its other names call every listener of that name, in the
/// order they were added.
/// </summary>
public static class EventBus
{
    public delegate void EventCallback(object data);

    public const string EnterGame = "EnterGame";
    public const string CreateIcon = "CreateIcon";
    public const string UrlChanged = "UrlChanged";
    public const string ConfigLoaded = "ConfigLoaded";
    public const string ScreenStateChanged = "ScreenStateChanged";
    public const string OpenGameEvent = "OpenGameEvent";
    public const string AddCoinsEvent = "AddCoinsEvent";
    public const string CoinsChangedEvent = "CoinsChangedEvent";

    // Other names of the same events, so that each sender reaches its listener.
    public const string GameUnlocked = OpenGameEvent;
    public const string CoinsPurchased = AddCoinsEvent;
    public const string CoinsChanged = CoinsChangedEvent;

    private static readonly Dictionary<string, EventCallback> listeners = new Dictionary<string, EventCallback>();

    public static void AddListener(string eventName, EventCallback callback)
    {
        listeners.TryGetValue(eventName, out EventCallback current);
        listeners[eventName] = current + callback;
    }

    public static void RemoveListener(string eventName, EventCallback callback)
    {
        if (listeners.TryGetValue(eventName, out EventCallback current))
        {
            listeners[eventName] = current - callback;
        }
    }

    public static void Dispatch(string eventName, object data)
    {
        if (listeners.TryGetValue(eventName, out EventCallback callback) && callback != null)
        {
            callback(data);
        }
    }

    public static void Broadcast(string eventName, object data)
    {
        Dispatch(eventName, data);
    }
}
