// Stand-in for the Unity engine (Debug, Random, Application, WWW): platform services of a headless run.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>Log messages go to standard output.</summary>
    public class Debug
    {
        static void Write(string prefix, object message) { Console.Out.WriteLine(prefix + (message == null ? "Null" : message.ToString())); }

        public static void Log(object message) { Write("", message); }
        public static void Log(object message, Object context) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogError(object message, Object context) { Write("Error: ", message); }
        public static void LogException(Exception exception) { Write("Exception: ", exception); }
        public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
        public static void LogWarningFormat(string format, params object[] args) { Write("Warning: ", string.Format(format, args)); }
        public static void LogErrorFormat(string format, params object[] args) { Write("Error: ", string.Format(format, args)); }
    }

    /// <summary>Random numbers; InitState makes a run repeatable.</summary>
    public sealed class Random
    {
        static System.Random rnd = new System.Random();

        public static void InitState(int seed) { rnd = new System.Random(seed); }
        public static float value { get { return (float)rnd.NextDouble(); } }
        public static float Range(float minInclusive, float maxInclusive) { return minInclusive + (float)rnd.NextDouble() * (maxInclusive - minInclusive); }
        public static int Range(int minInclusive, int maxExclusive) { return maxExclusive > minInclusive ? rnd.Next(minInclusive, maxExclusive) : minInclusive; }
    }

    /// <summary>The app's place on the machine.</summary>
    public class Application
    {
        /// <summary>GAME_DATA_PATH, or ~/.game-data; created when missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".game-data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>There is no browser: the URL is printed.</summary>
        public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); }
    }

    /// <summary>Download of a file:// or loopback http(s) URL; other hosts fail with an error, as offline.</summary>
    public class WWW : CustomYieldInstruction
    {
        readonly Task<byte[]> task;
        string failure;

        public WWW(string url)
        {
            this.url = url;
            try
            {
                var uri = new Uri(url);
                if (uri.IsFile) task = Task.FromResult(File.ReadAllBytes(uri.LocalPath));
                else if (uri.IsLoopback) task = new HttpClient().GetByteArrayAsync(uri);
                else failure = "Cannot resolve destination host";
            }
            catch (Exception e) { failure = e.Message; }
        }

        public string url { get; private set; }
        public bool isDone { get { return task == null || task.IsCompleted; } }
        public override bool keepWaiting { get { return !isDone; } }

        public string error
        {
            get
            {
                if (failure != null) return failure;
                if (task == null || !task.IsCompleted) return null;
                return task.IsFaulted ? task.Exception.GetBaseException().Message : null;
            }
        }

        public byte[] bytes { get { return isDone && error == null ? task.Result : new byte[0]; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
    }
}
