using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// Game log; writes through Debug.
    /// </summary>
    public static class LogManager
    {
        public static void Log(object message)
        {
            Debug.Log(message);
        }

        /// <summary>
        /// Joins the parts with spaces, so ("close:", true) logs "close: True".
        /// </summary>
        public static void LogWarning(params object[] messages)
        {
            Debug.LogWarning(string.Join(" ", messages));
        }
    }
}
