// Stand-in for the anti-addiction service (play-time limits for minors); it only records Init.
using Stubs;

namespace com.bribevex.SDK
{
    /// <summary>The anti-addiction service; nothing is ever limited here.</summary>
    public class AntiAddictionManager
    {
        public static AntiAddictionManager Instance { get; } = new AntiAddictionManager();

        public void Init() => ServiceLog.Record("AntiAddictionManager.Init");
    }
}
