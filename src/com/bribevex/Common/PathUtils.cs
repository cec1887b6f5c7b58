using System;
using System.IO;
using UnityEngine;

namespace com.bribevex.Common
{
    /// <summary>
    /// Paths and addresses of downloaded and loaded files.
    /// </summary>
    public static class PathUtils
    {
        private static string guangBoDownloadUrl;

        /// <summary>
        /// Address of the broadcast notice; by default the shipped Resources/Config/Notice.txt.
        /// </summary>
        public static string GuangBoDownloadUrl
        {
            get { return guangBoDownloadUrl ?? new Uri(Path.Combine(Resources.Root, "Config", "Notice.txt")).AbsoluteUri; }
            set { guangBoDownloadUrl = value; }
        }

        /// <summary>
        /// Prefab of one entry of the work list.
        /// </summary>
        public static string WorkElementPath
        {
            get { return "UI/WorkElement"; }
        }
    }
}
