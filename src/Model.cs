using System.Collections.Generic;

/// <summary>
/// Base of the game's models: a hub of named notifications that views observe.
/// </summary>
public class Model
{
    protected Dictionary<string, List<NotificationObserver>> mObservers = new Dictionary<string, List<NotificationObserver>>();
    protected Dictionary<string, List<NotificationObserver>> mOnceObservers = new Dictionary<string, List<NotificationObserver>>();

    /// <summary>
    /// Adding the same observer twice for a name keeps one entry.
    /// </summary>
    public void AddObserver(string name, NotificationObserver observer)
    {
        Add(mObservers, name, observer);
    }

    /// <summary>
    /// The observer is called on the next notification of name only, then dropped.
    /// </summary>
    public void AddOnceObserver(string name, NotificationObserver observer)
    {
        Add(mOnceObservers, name, observer);
    }

    public void RemoveObserver(string name, NotificationObserver observer)
    {
        List<NotificationObserver> list;
        if (mObservers.TryGetValue(name, out list))
        {
            list.Remove(observer);
        }
        if (mOnceObservers.TryGetValue(name, out list))
        {
            list.Remove(observer);
        }
    }

    public bool HasObserver(string name)
    {
        List<NotificationObserver> list;
        return (mObservers.TryGetValue(name, out list) && list.Count > 0)
            || (mOnceObservers.TryGetValue(name, out list) && list.Count > 0);
    }

    /// <summary>
    /// Calls the observers of name in the order they were added, then the once-observers. It works
    /// on a copy, so observers may add or remove observers; one removed meanwhile is not called.
    /// </summary>
    public void NotifyAnObserver(string name, object data = null)
    {
        List<NotificationObserver> list;
        if (mObservers.TryGetValue(name, out list) && list.Count > 0)
        {
            foreach (NotificationObserver observer in list.ToArray())
            {
                if (list.Contains(observer))
                {
                    observer(data);
                }
            }
        }
        if (mOnceObservers.TryGetValue(name, out list) && list.Count > 0)
        {
            NotificationObserver[] once = list.ToArray();
            list.Clear();
            foreach (NotificationObserver observer in once)
            {
                observer(data);
            }
        }
    }

    /// <summary>
    /// Calls this model's method of that name (public or not) by reflection and returns its result;
    /// a missing method is logged and gives null.
    /// </summary>
    public object CallMethod(string name, params object[] args)
    {
        return ScriptManager.Invoke(this, name, args);
    }

    public virtual void Destroy()
    {
        mObservers.Clear();
        mOnceObservers.Clear();
    }

    private static void Add(Dictionary<string, List<NotificationObserver>> map, string name, NotificationObserver observer)
    {
        if (observer == null)
        {
            return;
        }
        List<NotificationObserver> list;
        if (!map.TryGetValue(name, out list))
        {
            list = new List<NotificationObserver>();
            map.Add(name, list);
        }
        if (!list.Contains(observer))
        {
            list.Add(observer);
        }
    }
}
