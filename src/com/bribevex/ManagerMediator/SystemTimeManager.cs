using UnityEngine;

namespace com.bribevex.ManagerMediator
{
    /// <summary>
    /// Server clock in milliseconds: a fixed start instant plus the loop's running time.
    /// </summary>
    public class SystemTimeManager
    {
        /// <summary>
        /// 2026-01-01 00:00:00 UTC in Unix milliseconds.
        /// </summary>
        private const long StartTime = 1767225600000L;

        public static long ServerTime
        {
            get { return StartTime + (long)(Time.realtimeSinceStartup * 1000); }
        }
    }
}
