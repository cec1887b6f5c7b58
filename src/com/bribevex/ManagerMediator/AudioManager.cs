using System.Collections.Generic;
using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.ManagerMediator
{
    /// <summary>
    /// Sound facade. There is no sound device here: a played id is logged and kept in History,
    /// a stopped one is logged.
    /// </summary>
    public class AudioManager
    {
        /// <summary>
        /// Every id played, oldest first.
        /// </summary>
        public static readonly List<AudioId> History = new List<AudioId>();

        public static void PlayAudio(AudioId id, bool single = false)
        {
            History.Add(id);
            Debug.Log("[Audio] play " + id + (single ? " (single)" : ""));
        }

        public static void StopAudio(AudioId id)
        {
            Debug.Log("[Audio] stop " + id);
        }
    }
}
