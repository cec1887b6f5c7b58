namespace com.bribevex.Common
{
    /// <summary>
    /// Settings of the published app, read from Resources/Config/AppInfo.json: the newest version
    /// number and where to download it.
    /// </summary>
    public class AppInfoConfig
    {
        public int AppVersion;
        public string DownloadUrl;
        public string DownloadInfo;
        public bool ForceUpdate;

        public int GetAppVersion()
        {
            return AppVersion;
        }

        public string GetAppDownloadUrl()
        {
            return DownloadUrl;
        }

        public string GetAppDownloadInfo()
        {
            return DownloadInfo;
        }

        public bool IsForceUpdate()
        {
            return ForceUpdate;
        }

        /// <summary>
        /// True when the installed build is newer than the newest published one (a build still
        /// under review).
        /// </summary>
        public bool IsNextVersion()
        {
            return Version.GetVersionNum() > AppVersion;
        }
    }
}
