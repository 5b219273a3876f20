/*
 * Listeners of data changes, by class of data. Watch adds a listener once, UnWatch removes it,
 * and Notify calls every listener of that class with the new value.
 */
using System;
using System.Collections.Generic;

public class BindingWatcher : SingletonNoMono<BindingWatcher>
{
    private Dictionary<BindingDataBase.ClassType, List<Action<object>>> mWatchers =
        new Dictionary<BindingDataBase.ClassType, List<Action<object>>>();

    public void Watch(BindingDataBase.ClassType type, Action<object> listener)
    {
        List<Action<object>> list;
        if (!mWatchers.TryGetValue(type, out list))
        {
            list = new List<Action<object>>();
            mWatchers.Add(type, list);
        }
        if (!list.Contains(listener))
        {
            list.Add(listener);
        }
    }

    public void UnWatch(BindingDataBase.ClassType type, Action<object> listener)
    {
        List<Action<object>> list;
        if (mWatchers.TryGetValue(type, out list))
        {
            list.Remove(listener);
        }
    }

    public void Notify(BindingDataBase.ClassType type, object value)
    {
        List<Action<object>> list;
        if (mWatchers.TryGetValue(type, out list))
        {
            // A listener may watch or unwatch while it is called, so the calls go over a copy.
            foreach (Action<object> listener in list.ToArray())
            {
                listener(value);
            }
        }
    }
}
