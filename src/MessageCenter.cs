/*
 * Event hub keyed by string: listeners register per key with a one-argument delegate, and Run
 * calls each listener of a key with the given argument in registration order. A key's list is
 * created on first registration and removed once its last listener is removed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MessageCenter : SingletonNoMono<MessageCenter>
{
    private Dictionary<string, List<Delegate>> EventDic = new Dictionary<string, List<Delegate>>();

    public MessageCenter() {}

    /// <summary>
    /// 检查是否添加监听者
    /// </summary>
    /// <returns><c>true</c> if this instance check pointer and key obj is: added the specified StrKey AddingDelegate.</returns>
    /// <param name="StrKey">String key.</param>
    /// <param name="AddingDelegate">Adding delegate.</param>
    public bool CheckAddingListener(string StrKey, Delegate AddingDelegate)
    {
        // Checking also creates the key's empty list, so AddListener can index it directly
        // afterwards.
        if (!EventDic.ContainsKey(StrKey))
        {

            EventDic.Add(StrKey, new List<Delegate>());
        }
        else
        {
            List<Delegate> listeners = EventDic[StrKey];
            for(int i = 0, count = listeners.Count; i < count; ++i)
            {
                // Delegate equality compares target and method, so the same method on the same
                // object is registered once.
                if (listeners[i] == AddingDelegate)
                {
                    return false;
                }
            }
        }
        return true;
    }

    public void AddListener<T>(string StrFunctionKey, CyMessageDelegate<T> FunctionPointer)
    {
        if (CheckAddingListener (StrFunctionKey, FunctionPointer))
        {
            EventDic[StrFunctionKey].Add(FunctionPointer);
        }
    }

    public void RemoveListener<T>(string StrFunctionKey, CyMessageDelegate<T> FunctionPointer)
    {   
        if (!EventDic.ContainsKey(StrFunctionKey))
        {return;}

        List<Delegate> listeners = EventDic[StrFunctionKey];
        for (int i = 0, count = listeners.Count; i < count; ++i)
        {
            if(listeners[i] == FunctionPointer)
            {
                // Only the first match is removed, and the loop exits at once since the list just
                // shrank.
                listeners.Remove(FunctionPointer);
                if(listeners.Count <= 0)
                {
                    EventDic.Remove(StrFunctionKey);
                }
                break;
            }
        }
    }

    /// <summary>
    /// broadcast a event
    /// </summary>
    /// <param name="StrFunctionKey">String function key.</param>
    /// <param name="Parameter">Parameter.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public void Run<T>(string StrFunctionKey, T Parameter)
    {
        if (EventDic.ContainsKey(StrFunctionKey))
        {
            // Iterates a copy so listeners that add or remove listeners during dispatch do not
            // change this loop.
            List<Delegate> delegates = new List<Delegate>(EventDic [StrFunctionKey]);
            for (int i = 0, imax = delegates.Count; i < imax; ++i)
            {
                // Every listener on a key must use the same T as Run; a listener added with
                // another T fails this cast.
                var messageListener = (CyMessageDelegate<T>)delegates [i];
                if (messageListener != null)
                {
                    messageListener (Parameter);
                }
            }
        }
    }
}
