// Stand-in for the device under Xamarin.Essentials: stand-in-only API for the host and tests (data folder, what was opened).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace Xamarin.Essentials.StandIn
{
    public static class Device
    {
        public static string DataDirectory { get; set; } = Path.Combine(Path.GetTempPath(), "QuanoLin.Device");

        public static DevicePlatform Platform { get; set; } = DevicePlatform.Android;

        public static string VersionString { get; set; } = "9.0";

        public static List<string> Opened { get; } = new List<string>();

        // A fresh device: an empty data folder of its own, nothing opened, no experimental feature enabled.
        public static void Reset()
        {
            DataDirectory = Path.Combine(Path.GetTempPath(), "QuanoLin.Device." + Guid.NewGuid().ToString("N"));
            Platform = DevicePlatform.Android;
            VersionString = "9.0";
            ExperimentalFeatures.Enabled.Clear();
            lock (Opened)
            {
                Opened.Clear();
            }
        }

        internal static void Open(string line)
        {
            lock (Opened)
            {
                Opened.Add(line);
            }
            Console.WriteLine(line);
        }
    }

    // A JSON file in the data folder holding named groups of string values (Preferences and SecureStorage).
    internal class Store
    {
        private readonly string _FileName;

        public Store(string fileName)
        {
            _FileName = fileName;
        }

        public T Use<T>(Func<Dictionary<string, Dictionary<string, string>>, T> action, bool save)
        {
            lock (this)
            {
                var path = Path.Combine(FileSystem.AppDataDirectory, _FileName);
                var groups = File.Exists(path)
                    ? JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(path))
                    : new Dictionary<string, Dictionary<string, string>>();
                var result = action(groups);
                if (save)
                {
                    File.WriteAllText(path + ".tmp", JsonConvert.SerializeObject(groups, Formatting.Indented));
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                    File.Move(path + ".tmp", path);
                }
                return result;
            }
        }

        public static Dictionary<string, string> Group(Dictionary<string, Dictionary<string, string>> groups, string name)
        {
            if (!groups.TryGetValue(name ?? "", out var group))
            {
                groups[name ?? ""] = group = new Dictionary<string, string>();
            }
            return group;
        }
    }
}
