// Part of the outside-service stand-ins: the record of every call they received (not a real
// service). Tests read and clear it; each call is also printed.
using System.Collections.Generic;
using UnityEngine;

namespace Stubs
{
    /// <summary>
    /// Calls received by the service stand-ins, in order, as "Class.Method" or
    /// "Class.Method arg1 arg2".
    /// </summary>
    public static class ServiceLog
    {
        public static readonly List<string> Calls = new List<string>();

        public static void Record(string call)
        {
            Calls.Add(call);
            Debug.Log("[service] " + call);
        }
    }
}
