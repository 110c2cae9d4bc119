/*
 * Keeps one lazily created instance that maps each GMEventType to its handlers in the order added.
 * Dispatch calls every handler of that type with the same args, and a type with none does nothing.
 * Adding a handler twice calls it twice; RemoveEvent drops one copy.
 */
using System.Collections.Generic;

public delegate void GameEventHandler(params object[] args);

/// <summary>Game-wide events: handlers are added by type and called on dispatch.</summary>
public class GameEventConter
{
    private static GameEventConter _instance;
    public static GameEventConter Instance
    {
        get
        {
            if (_instance == null)
                _instance = new GameEventConter();
            return _instance;
        }
    }

    private Dictionary<GMEventType, List<GameEventHandler>> events = new Dictionary<GMEventType, List<GameEventHandler>>();

    public void AddEvent(GMEventType type, GameEventHandler handler)
    {
        if (!events.ContainsKey(type))
            events[type] = new List<GameEventHandler>();
        events[type].Add(handler);
    }

    public void RemoveEvent(GMEventType type, GameEventHandler handler)
    {
        if (events.ContainsKey(type))
            events[type].Remove(handler);
    }

    public void DispatchEvent(GMEventType type, params object[] args)
    {
        if (!events.ContainsKey(type))
            return;
        // Iterates a copy, so handlers may add or remove handlers of this type mid-dispatch;
        // changes apply from the next dispatch.
        foreach (GameEventHandler handler in events[type].ToArray())
        {
            handler(args);
        }
    }
}
