/*
 * Routes events by EventID. Listeners that take a sender Component and a data object are kept in
 * one list per ID, and PostEvent calls each of them in the order they were registered. The
 * extension methods send calls through the Dispatcher singleton; the component passed to register
 * or remove is not used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace BraveLin
{
    public class Dispatcher:Singleton<Dispatcher>
    {
        private Dictionary<EventID, List<Action<Component,object>>> actionsDic = new Dictionary<EventID, List<Action<Component,object>>>();

        public void RegisterListener(EventID eventID, Action<Component,object> action)
        {
            // The first registration for an ID creates its list. The same delegate can be added
            // twice, and it then runs twice per post.
            if (!actionsDic.ContainsKey(eventID))
            {
                List<Action<Component, object>> newActionList = new List<Action<Component, object>>();
                newActionList.Add(action);
                actionsDic.Add(eventID, newActionList);
            }
            else
            {
                actionsDic[eventID].Add(action);
            }
        }

        public void RemoveListener(EventID eventID, Action<Component,object> action)
        {
            // Removing from an ID that was never registered throws. Removing an unknown delegate
            // from a known ID does nothing.
            if (!actionsDic.ContainsKey(eventID))
            {
                throw new Exception("This " + eventID + "not have a call back funtion!");
            }
            actionsDic[eventID].Remove(action);
        }

        public void PostEvent(Component c,EventID eventID,object data)
        {
            // An ID with no list throws. An ID whose listeners were all removed keeps an empty
            // list and posts without effect.
            if (!actionsDic.ContainsKey(eventID))
            {
                throw new Exception("This " + eventID + "not register");
            }

            foreach (Action<Component, object> action in actionsDic[eventID])
            {
                action.Invoke(c,data);
            }
        }
    }

    public static class DispatcherExtension
    {
        public static void RegisterListener(this Component c, EventID eventID, Action<Component,object> action)
        {
            Dispatcher.Instance.RegisterListener(eventID, action);
        }

        public static void PostEvent(this Component c, EventID eventID, object data)
        {
            Dispatcher.Instance.PostEvent(c, eventID, data);
        }

        public static void RemoveListener(this Component c, EventID eventID, Action<Component, object> action)
        {
            Dispatcher.Instance.RemoveListener(eventID, action);
        }

    }
}
