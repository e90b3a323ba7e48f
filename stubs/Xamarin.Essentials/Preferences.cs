// Stand-in for Xamarin.Essentials (Preferences, SecureStorage, VersionTracking): written from the app's callers;
// kept in JSON files in the host's data folder, so that a second start on the same folder finds them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials.StandIn;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        private static readonly Store _Store = new Store("preferences.json");

        private static string DefaultName => AppInfo.PackageName + ".xamarinessentials";

        public static bool ContainsKey(string key, string sharedName = null) =>
            _Store.Use(g => Store.Group(g, sharedName ?? DefaultName).ContainsKey(key), false);

        public static void Remove(string key, string sharedName = null) =>
            _Store.Use(g => Store.Group(g, sharedName ?? DefaultName).Remove(key), true);

        public static void Clear() => Clear(null);

        public static void Clear(string sharedName) =>
            _Store.Use(g => g.Remove(sharedName ?? DefaultName), true);

        public static string Get(string key, string defaultValue, string sharedName = null) => Read(key, defaultValue, sharedName, s => s);

        public static bool Get(string key, bool defaultValue, string sharedName = null) => Read(key, defaultValue, sharedName, bool.Parse);

        public static int Get(string key, int defaultValue, string sharedName = null) => Read(key, defaultValue, sharedName, s => int.Parse(s, CultureInfo.InvariantCulture));

        public static long Get(string key, long defaultValue, string sharedName = null) => Read(key, defaultValue, sharedName, s => long.Parse(s, CultureInfo.InvariantCulture));

        public static double Get(string key, double defaultValue, string sharedName = null) => Read(key, defaultValue, sharedName, s => double.Parse(s, CultureInfo.InvariantCulture));

        public static DateTime Get(string key, DateTime defaultValue, string sharedName = null) => Read(key, defaultValue, sharedName, s => DateTime.FromBinary(long.Parse(s, CultureInfo.InvariantCulture)));

        public static void Set(string key, string value, string sharedName = null) => Write(key, value, sharedName);

        public static void Set(string key, bool value, string sharedName = null) => Write(key, value.ToString(), sharedName);

        public static void Set(string key, int value, string sharedName = null) => Write(key, value.ToString(CultureInfo.InvariantCulture), sharedName);

        public static void Set(string key, long value, string sharedName = null) => Write(key, value.ToString(CultureInfo.InvariantCulture), sharedName);

        public static void Set(string key, double value, string sharedName = null) => Write(key, value.ToString("R", CultureInfo.InvariantCulture), sharedName);

        public static void Set(string key, DateTime value, string sharedName = null) => Write(key, value.ToBinary().ToString(CultureInfo.InvariantCulture), sharedName);

        private static T Read<T>(string key, T defaultValue, string sharedName, Func<string, T> parse) =>
            _Store.Use(g => Store.Group(g, sharedName ?? DefaultName).TryGetValue(key, out var value) ? parse(value) : defaultValue, false);

        private static void Write(string key, string value, string sharedName) =>
            _Store.Use(g =>
            {
                var group = Store.Group(g, sharedName ?? DefaultName);
                if (value == null)
                {
                    return group.Remove(key);
                }
                group[key] = value;
                return true;
            }, true);
    }

    public static class SecureStorage
    {
        /// <summary>
        /// Values are kept unencrypted in securestorage.json; the real SecureStorage encrypts them
        /// with the platform keystore or keychain.
        /// </summary>
        private static readonly Store _Store = new Store("securestorage.json");

        public static Task<string> GetAsync(string key) =>
            Task.FromResult(_Store.Use(g => Store.Group(g, "").TryGetValue(key, out var value) ? value : null, false));

        /// <summary>
        /// A null value is stored as it is; the real SetAsync throws ArgumentNullException for a
        /// null value.
        /// </summary>
        public static Task SetAsync(string key, string value) =>
            Task.FromResult(_Store.Use(g => Store.Group(g, "")[key] = value, true));

        public static bool Remove(string key) => _Store.Use(g => Store.Group(g, "").Remove(key), true);

        public static void RemoveAll() => _Store.Use(g => g.Remove(""), true);
    }

    public static class VersionTracking
    {
        private const string VersionsKey = "VersionTracking.Versions";

        private static string SharedName => AppInfo.PackageName + ".xamarinessentials.versiontracking";

        public static bool IsFirstLaunchEver { get; private set; }

        public static string CurrentVersion => AppInfo.VersionString;

        // One call a launch: reads the versions seen before on this device and adds the current one.
        public static void Track()
        {
            var versions = Preferences.Get(VersionsKey, "", SharedName).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            IsFirstLaunchEver = versions.Count == 0;
            if (!versions.Contains(CurrentVersion))
            {
                versions.Add(CurrentVersion);
                Preferences.Set(VersionsKey, string.Join("|", versions), SharedName);
            }
        }
    }
}
