// Stand-in for Xamarin.Essentials (AppInfo, DeviceInfo, DevicePlatform, Battery, FileSystem, ExperimentalFeatures):
// written from the app's callers; the device is described by Xamarin.Essentials.StandIn.Device.
using System;
using System.Collections.Generic;
using System.IO;

namespace Xamarin.Essentials
{
    public static class AppInfo
    {
        /// <summary>
        /// Fixed values; the real AppInfo reads the package name and version of the installed app.
        /// </summary>
        public static string PackageName => "com.quanolin.mobile";

        public static string VersionString => "1.0.0";
    }

    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        private readonly string _Name;

        private DevicePlatform(string name)
        {
            _Name = name;
        }

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");

        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        public bool Equals(DevicePlatform other) => _Name == other._Name;

        public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);

        public override int GetHashCode() => _Name?.GetHashCode() ?? 0;

        public override string ToString() => _Name ?? "";

        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);

        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }

    public static class DeviceInfo
    {
        public static DevicePlatform Platform => StandIn.Device.Platform;

        public static string VersionString => StandIn.Device.VersionString;

        public static Version Version => Version.TryParse(VersionString, out var version) ? version : new Version(int.Parse(VersionString), 0);
    }

    public enum EnergySaverStatus
    {
        Unknown,
        On,
        Off
    }

    public static class Battery
    {
        /// <summary>
        /// Always Off; the real property reports the device's energy saver state.
        /// </summary>
        public static EnergySaverStatus EnergySaverStatus => EnergySaverStatus.Off;
    }

    public static class FileSystem
    {
        public static string AppDataDirectory => Directory.CreateDirectory(StandIn.Device.DataDirectory).FullName;

        public static string CacheDirectory => Directory.CreateDirectory(Path.Combine(StandIn.Device.DataDirectory, "cache")).FullName;
    }

    public static class ExperimentalFeatures
    {
        internal static readonly HashSet<string> Enabled = new HashSet<string>();

        public static void Enable(params string[] featureNames)
        {
            Enabled.UnionWith(featureNames);
        }

        internal static void Verify(string featureName)
        {
            if (!Enabled.Contains(featureName))
            {
                throw new InvalidOperationException($"The experimental feature {featureName} is not enabled: call ExperimentalFeatures.Enable(\"{featureName}\") first.");
            }
        }
    }
}
