namespace com.bribevex.Common
{
    /// <summary>
    /// Names of the countdowns kept by CountDownTimeManager.
    /// </summary>
    public static class CountDownTimeDefine
    {
        public enum CountDownType
        {
        }
    }
}
