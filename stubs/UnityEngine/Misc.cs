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
        static void Write(string prefix, object message) { Console.Out.WriteLine(prefix + (message ?? "Null")); }

        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogException(Exception exception) { Write("Exception: ", exception); }
        public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
    }

    /// <summary>Random numbers.</summary>
    public sealed class Random
    {
        static System.Random rnd = new System.Random();

        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)rnd.NextDouble() * (maxInclusive - minInclusive);
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive > minInclusive ? rnd.Next(minInclusive, maxExclusive) : minInclusive;
    }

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

    /// <summary>Download of a file:// or loopback http URL; other hosts fail with an error, as offline.</summary>
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Task<byte[]> task;
        readonly HttpClient client;

        public WWW(string url)
        {
            try
            {
                var uri = new Uri(url);
                if (uri.IsFile) task = Task.FromResult(File.ReadAllBytes(uri.LocalPath));
                else if (uri.IsLoopback) task = (client = new HttpClient()).GetByteArrayAsync(uri);
                else task = Task.FromException<byte[]>(new IOException("Cannot resolve destination host"));
            }
            catch (Exception e) { task = Task.FromException<byte[]>(e); }
        }

        public override bool keepWaiting => !task.IsCompleted;
        public string error => task.IsFaulted ? task.Exception.GetBaseException().Message : null;

        /// <summary>Releases the download's HTTP client.</summary>
        public void Dispose() => client?.Dispose();
    }
}
