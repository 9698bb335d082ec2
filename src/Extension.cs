/*
 * Extension methods that let any MonoBehaviour register, remove or post events through
 * Dispatcher.Instance. The behaviour itself is used only to log its object's name on register.
 */
using UnityEngine;
using System;

public static class Extension
{
    public static void RegisterListener(this MonoBehaviour m, EventID eventID, Action<object> callBack)
    {
        Debug.Log(m.gameObject.name);
        Dispatcher.Instance.RegisterListener(eventID, callBack);
    }

    public static void RemoveListener(this MonoBehaviour m, EventID eventID, Action<object> callBack)
    {
        Dispatcher.Instance.RemoveListener(eventID, callBack);
    }

    public static void PostEvent(this MonoBehaviour m, EventID eventID, object data)
    {
        Dispatcher.Instance.PostEvent(eventID, data);
    }
}
