// Stand-in for Microsoft.AppCenter (AppCenter, Analytics, Crashes, Distribute): written from the app's callers;
// nothing is sent anywhere: Start and TrackEvent do nothing, TrackError writes the error to standard error.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter
{
    public static class AppCenter
    {
        public static void Start(string appSecret, params Type[] services)
        {
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        public static void TrackError(Exception exception, IDictionary<string, string> properties = null)
        {
            var details = properties == null ? "" : " {" + string.Join(", ", properties.Select(p => p.Key + "=" + p.Value)) + "}";
            Console.Error.WriteLine($"Crashes.TrackError{details}: {exception}");
        }
    }
}

namespace Microsoft.AppCenter.Distribute
{
    public static class Distribute
    {
    }
}

namespace Microsoft.AppCenter.Storage
{
    // The app imports this namespace but uses nothing from it.
    internal static class Storage
    {
    }
}
