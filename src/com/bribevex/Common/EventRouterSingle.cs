using System;
using System.Collections;
using System.Collections.Generic;
using com.bribevex.Context.Event;

namespace com.bribevex.Common
{
    /// <summary>
    /// Event bus: listeners registered per EventName are called at once, in the order they were
    /// added, with the trigger's argument list.
    /// </summary>
    public class EventRouterSingle : Singleton<EventRouterSingle>
    {
        private readonly Dictionary<EventName, List<Action<ArrayList>>> listeners = new Dictionary<EventName, List<Action<ArrayList>>>();

        public void Listen(EventName eventName, Action<ArrayList> handler)
        {
            if (!listeners.TryGetValue(eventName, out var list))
            {
                list = new List<Action<ArrayList>>();
                listeners[eventName] = list;
            }
            list.Add(handler);
        }

        /// <summary>
        /// Calls every listener of the event; listeners whose owner object was destroyed are
        /// dropped instead.
        /// </summary>
        public void Trigger(EventName eventName, ArrayList args = null)
        {
            if (!listeners.TryGetValue(eventName, out var list))
            {
                return;
            }

            foreach (var handler in list.ToArray())
            {
                if (handler.Target is UnityEngine.Object owner && owner == null)
                {
                    list.Remove(handler);
                    continue;
                }
                handler(args);
            }
        }
    }
}
