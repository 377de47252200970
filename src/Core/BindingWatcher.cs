/*
 * Calls back, by data type, every listener watching that type. Watch and UnWatch combine callbacks
 * into one multicast delegate per type, and Notify invokes it with the given parameter. The single
 * instance comes from SingletonNoMono.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 可绑定的数据类型
/// </summary>
public class BindingDataBase
{
    public enum ClassType
    {
        PlayerData,
    }
}

/// <summary>
/// 数据监听：数据变化时通知所有监听者
/// </summary>
public class BindingWatcher : SingletonNoMono<BindingWatcher>
{
    private Dictionary<BindingDataBase.ClassType, Action<object>> mWatchers = new Dictionary<BindingDataBase.ClassType, Action<object>>();

    public void Watch(BindingDataBase.ClassType type, Action<object> callback)
    {
        Action<object> watchers;
        mWatchers.TryGetValue(type, out watchers);
        // With no entry, watchers is null, and null plus the callback is just the callback. Adding
        // the same callback twice makes it run twice.
        mWatchers[type] = watchers + callback;
    }
    public void UnWatch(BindingDataBase.ClassType type, Action<object> callback)
    {
        Action<object> watchers;
        if (mWatchers.TryGetValue(type, out watchers))
        {
            // Removing the last callback leaves null in the entry, which Notify's null check
            // skips.
            mWatchers[type] = watchers - callback;
        }
    }
    public void Notify(BindingDataBase.ClassType type, object param)
    {
        Action<object> watchers;
        if (mWatchers.TryGetValue(type, out watchers) && watchers != null)
        {
            // Callbacks run in the order they were added.
            watchers(param);
        }
    }
}
