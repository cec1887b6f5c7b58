using System.Collections;
using UnityEngine;

namespace com.bribevex.Context
{
    /// <summary>
    /// Entrance services for code that is not a scene object.
    /// </summary>
    public static class ContextEntranceUtils
    {
        /// <summary>
        /// Set once the login screen is up: from then on the start-up shell may go.
        /// </summary>
        public static bool CanShellDestory;

        /// <summary>
        /// Runs routine as a coroutine of the entrance.
        /// </summary>
        public static Coroutine StaticStartCoroutine(IEnumerator routine)
        {
            return GameEntrance.Instance.StartCoroutine(routine);
        }
    }
}
