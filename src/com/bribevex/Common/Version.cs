namespace com.bribevex.Common
{
    /// <summary>
    /// Version of the installed build.
    /// </summary>
    public static class Version
    {
        private const int VersionNum = 102;

        public static int GetVersionNum()
        {
            return VersionNum;
        }
    }
}
