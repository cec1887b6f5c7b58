using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// GameObject shortcuts.
    /// </summary>
    public static class GameObjectHelper
    {
        public static void Destroy(GameObject go)
        {
            Object.Destroy(go);
        }

        /// <summary>
        /// Changes the active flag only when it differs, so no enable or disable message is sent
        /// for nothing.
        /// </summary>
        public static void SetActiveSilent(this GameObject go, bool active)
        {
            if (go.activeSelf != active)
            {
                go.SetActive(active);
            }
        }
    }
}
