/*
 * Maps each event type to one combined delegate built from wrappers around the typed listeners,
 * while lookup ties each listener to its wrapper so it can be removed later. Raise dispatches on
 * the event's exact runtime type, so a listener added for a base type is not called for a derived
 * event. The shared instance is created on first access.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Type-keyed event bus: Raise calls the listeners added for the event's runtime type. A listener
/// whose component has been destroyed is skipped.
/// </summary>
public class EventManager
{
    private static EventManager instance;

    private readonly Dictionary<Type, Action<GameEvent>> delegates = new Dictionary<Type, Action<GameEvent>>();
    /// <summary>
    /// Keyed by the caller's delegate, so adding an equal delegate again is ignored and it still
    /// runs once per Raise.
    /// </summary>
    private readonly Dictionary<Delegate, Action<GameEvent>> lookup = new Dictionary<Delegate, Action<GameEvent>>();

    public static EventManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new EventManager();
            }
            return instance;
        }
    }

    public void AddListener<T>(Action<T> del) where T : GameEvent
    {
        if (lookup.ContainsKey(del))
        {
            return;
        }
        Action<GameEvent> internalDelegate = e =>
        {
            // A destroyed component is still a reference but equals null by Unity's ==.
            UnityEngine.Object owner = del.Target as UnityEngine.Object;
            // A static method has a null Target, and so does a plain C# object, so both are always
            // called.
            if (!(owner is null) && owner == null)
            {
                return;
            }
            del((T)e);
        };
        lookup[del] = internalDelegate;
        Action<GameEvent> current;
        delegates.TryGetValue(typeof(T), out current);
        // A missing key leaves current null, and null plus the wrapper gives the wrapper alone.
        delegates[typeof(T)] = current + internalDelegate;
    }

    public void RemoveListener<T>(Action<T> del) where T : GameEvent
    {
        Action<GameEvent> internalDelegate;
        if (!lookup.TryGetValue(del, out internalDelegate))
        {
            return;
        }
        lookup.Remove(del);
        Action<GameEvent> current;
        if (delegates.TryGetValue(typeof(T), out current))
        {
            current -= internalDelegate;
            // Removing the emptied key keeps Raise from invoking a null delegate.
            if (current == null)
            {
                delegates.Remove(typeof(T));
            }
            else
            {
                delegates[typeof(T)] = current;
            }
        }
    }

    public void Raise(GameEvent e)
    {
        Action<GameEvent> current;
        if (delegates.TryGetValue(e.GetType(), out current))
        {
            current(e);
        }
    }
}
