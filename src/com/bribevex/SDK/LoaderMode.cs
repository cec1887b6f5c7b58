namespace com.bribevex.SDK
{
    /// <summary>
    /// How a loader delivers its asset; Sync calls back before Load returns.
    /// </summary>
    public enum LoaderMode
    {
        Sync
    }
}
