using com.bribevex.Common;
using UnityEngine;

namespace com.bribevex.ManagerMediator
{
    /// <summary>
    /// Sound facade. There is no sound device here: a played or stopped id is logged.
    /// </summary>
    public class AudioManager
    {
        public static void PlayAudio(AudioId id, bool single = false)
        {
            Debug.Log("[Audio] play " + id + (single ? " (single)" : ""));
        }

        public static void StopAudio(AudioId id)
        {
            Debug.Log("[Audio] stop " + id);
        }
    }
}
