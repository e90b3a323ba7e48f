// Stand-ins for the platform services the Android/iOS app projects implement and register with [assembly: Dependency]
// (user agent of the device's web view, device IP address, store review, the app's page in the system settings).
using Xamarin.Essentials;
using Xamarin.Forms;

[assembly: Dependency(typeof(QuanoLin.Mobile.Host.UserAgentString))]
[assembly: Dependency(typeof(QuanoLin.Mobile.Host.IpAddressManager))]
[assembly: Dependency(typeof(QuanoLin.Mobile.Host.StoreReview))]
[assembly: Dependency(typeof(QuanoLin.Mobile.Host.SettingsService))]

namespace QuanoLin.Mobile.Host
{
    public class UserAgentString : QuanoLin.Mobile.Services.IUserAgentString
    {
        public string Get() => DeviceInfo.Platform == DevicePlatform.iOS
            ? $"Mozilla/5.0 (iPhone; CPU iPhone OS {DeviceInfo.VersionString.Replace('.', '_')} like Mac OS X) AppleWebKit/605.1.15 (KHTML, like Gecko) Mobile/15E148"
            : $"Mozilla/5.0 (Linux; Android {DeviceInfo.VersionString}; QuanoLin.Mobile.Host) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/74.0.3729.136 Mobile Safari/537.36";
    }

    public class IpAddressManager : IIpAddressManager
    {
        public string GetIpAddress() => "127.0.0.1";
    }

    public class StoreReview : QuanoLin.Mobile.Services.IStoreReview
    {
        public void RequestReview() => System.Console.WriteLine("STORE REVIEW requested");
    }

    public class SettingsService : QuanoLin.Mobile.Services.ISettingsService
    {
        public void OpenAppSettings() => System.Console.WriteLine("SETTINGS application details of " + AppInfo.PackageName);
    }
}
