// Stand-in for the device bridge (native app control); quitting is only recorded, the headless
// program ends by its own input.
using Stubs;
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>The device: the app's quit request.</summary>
    public class PlatformDevice : MonoBehaviour
    {
        public void QuitApp() => ServiceLog.Record("PlatformDevice.QuitApp");
    }
}
