/*
 * Routes events by EventID. Listeners register Action<object> callbacks per ID, and PostEvent
 * calls each one registered for that ID, in registration order, with the same data object. The
 * last Dispatcher to run Awake becomes the static Instance.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class Dispatcher : MonoBehaviour
{
    Dictionary<EventID, List<Action<object>>> eventDic = new Dictionary<EventID, List<Action<object>>>();
    public static Dispatcher Instance;
    #region 

    void Awake()
    {
        Instance = this;
    }
    #endregion

    public void RegisterListener(EventID eventID, Action<object> CallBack)
    {
        // The first listener for an ID creates its list and later ones append, so a callback added
        // twice runs twice.
        if (!eventDic.ContainsKey(eventID))
        {
            eventDic.Add(eventID, new List<Action<object>>() { CallBack });
            return;
        }
        eventDic[eventID].Add(CallBack);
    }

    public void RemoveListener(EventID eventID, Action<object> CallBack)
    {
        if (!eventDic.ContainsKey(eventID))
        {
            return;
        }
        eventDic[eventID].Remove(CallBack);
    }

    public void PostEvent(EventID eventID, object data)
    {
        if (!eventDic.ContainsKey(eventID))
        {
            return;
        }
        foreach (Action<object> action in eventDic[eventID])
        {
            action(data);
        }
    }

    void OnDestroy()
    {
    }
}
