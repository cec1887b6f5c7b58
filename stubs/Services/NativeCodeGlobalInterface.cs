// Stand-in for the native-code bridge: this is never a debug build.
namespace com.bribevex.nativecode
{
    /// <summary>The native bridge's build flags.</summary>
    public static class NativeCodeGlobalInterface
    {
        public static bool IsDebug() => false;
    }
}
