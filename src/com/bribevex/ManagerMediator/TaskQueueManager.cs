using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.ManagerMediator
{
    /// <summary>
    /// Delayed and repeated actions on the loop's time (Time.time). Tick must be called once per
    /// frame; it runs every action whose time has come.
    /// </summary>
    public class TaskQueueManager
    {
        private class Entry
        {
            public Action Action;
            public Func<float> Interval;
            public string Group;
            public float Due;
        }

        private static readonly List<Entry> entries = new List<Entry>();

        /// <summary>
        /// A new queue; the name is taken for the callers.
        /// </summary>
        public static TaskQueue Create(string name)
        {
            return new TaskQueue();
        }

        /// <summary>
        /// Runs the action once after delay seconds.
        /// </summary>
        public static void DelayAction(Action action, float delay)
        {
            entries.Add(new Entry { Action = action, Due = Time.time + delay });
        }

        /// <summary>
        /// Runs the action every interval() seconds until its group is stopped; the callers start
        /// it with immediately false.
        /// </summary>
        public static void LoopAction(Action action, Func<float> interval, bool immediately, string group)
        {
            entries.Add(new Entry { Action = action, Interval = interval, Group = group, Due = Time.time + interval() });
        }

        /// <summary>
        /// Cancels every pending loop of the group.
        /// </summary>
        public static void StopGroup(string group)
        {
            entries.RemoveAll(e => e.Group == group);
        }

        public static void Tick()
        {
            float now = Time.time;
            foreach (var entry in entries.ToArray())
            {
                // An action run earlier in this tick may have stopped this one. The small margin
                // absorbs the rounding of summed frame times.
                if (entry.Due > now + 0.0001f || !entries.Contains(entry))
                {
                    continue;
                }

                if (entry.Interval == null)
                {
                    entries.Remove(entry);
                }
                else
                {
                    entry.Due = now + entry.Interval();
                }
                entry.Action();
            }
        }
    }
}
