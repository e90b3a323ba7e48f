// Stand-in for MonkeyCache and MonkeyCache.SQLite (IBarrel, Barrel): written from the app's callers;
// a working barrel with expiry, kept as one JSON file in the device's data folder (<AppDataDirectory>/<ApplicationId>/barrel.json).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace MonkeyCache
{
    public interface IBarrel
    {
        void Add<T>(string key, T data, TimeSpan expireIn);

        T Get<T>(string key);

        bool IsExpired(string key);

        void Empty(params string[] key);

        void EmptyAll();
    }
}

namespace MonkeyCache.SQLite
{
    public class Barrel : IBarrel
    {
        private static readonly object _Lock = new object();
        private static Barrel _Current;

        public static string ApplicationId { get; set; }

        public static IBarrel Current => _Current ?? (_Current = new Barrel());

        private class Entry
        {
            public string Contents { get; set; }

            public DateTime ExpirationDate { get; set; }
        }

        public void Add<T>(string key, T data, TimeSpan expireIn) =>
            Use(entries => entries[key] = new Entry { Contents = JsonConvert.SerializeObject(data), ExpirationDate = DateTime.UtcNow.Add(expireIn) }, true);

        public T Get<T>(string key) =>
            Use(entries => entries.TryGetValue(key, out var entry) ? JsonConvert.DeserializeObject<T>(entry.Contents) : default(T), false);

        public bool IsExpired(string key) =>
            Use(entries => !entries.TryGetValue(key, out var entry) || entry.ExpirationDate < DateTime.UtcNow, false);

        public void Empty(params string[] key) =>
            Use(entries => Array.ForEach(key, k => entries.Remove(k)), true);

        public void EmptyAll() => Use(entries => entries.Clear(), true);

        private static void Use(Action<Dictionary<string, Entry>> action, bool save) =>
            Use(entries =>
            {
                action(entries);
                return true;
            }, save);

        /// <summary>
        /// Every call reads all of barrel.json and, when save is set, writes the whole dictionary
        /// back, all under one in-process lock; the real MonkeyCache.SQLite barrel keeps its
        /// entries in a SQLite database instead.
        /// </summary>
        private static T Use<T>(Func<Dictionary<string, Entry>, T> action, bool save)
        {
            if (string.IsNullOrEmpty(ApplicationId))
            {
                throw new InvalidOperationException("Barrel.ApplicationId must be set before the barrel is used.");
            }
            lock (_Lock)
            {
                var path = Path.Combine(Directory.CreateDirectory(Path.Combine(FileSystem.AppDataDirectory, ApplicationId)).FullName, "barrel.json");
                var entries = File.Exists(path)
                    ? JsonConvert.DeserializeObject<Dictionary<string, Entry>>(File.ReadAllText(path))
                    : new Dictionary<string, Entry>();
                var result = action(entries);
                if (save)
                {
                    File.WriteAllText(path, JsonConvert.SerializeObject(entries));
                }
                return result;
            }
        }
    }
}
