// Stand-in for Xamarin.Essentials (Browser, Email, PhoneDialer, Map, Share): written from the app's callers;
// each prints one line saying what it was asked to open and adds it to Xamarin.Essentials.StandIn.Device.Opened.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Browser
    {
        public static Task OpenAsync(string uri)
        {
            StandIn.Device.Open("BROWSER " + uri);
            return Task.CompletedTask;
        }
    }

    public class FileBase
    {
        public FileBase(string fullPath)
        {
            FullPath = fullPath;
        }

        public string FullPath { get; }

        public string FileName => Path.GetFileName(FullPath);
    }

    public class EmailAttachment : FileBase
    {
        public EmailAttachment(string fullPath) : base(fullPath)
        {
        }
    }

    public class EmailMessage
    {
        public string Subject { get; set; }

        public string Body { get; set; }

        public List<string> To { get; set; } = new List<string>();

        public List<EmailAttachment> Attachments { get; set; } = new List<EmailAttachment>();
    }

    public static class Email
    {
        public static Task ComposeAsync(EmailMessage message)
        {
            if (message.Attachments?.Count > 0)
            {
                ExperimentalFeatures.Verify("EmailAttachments_Experimental");
            }
            var line = $"EMAIL to={string.Join(",", message.To ?? new List<string>())} subject={message.Subject}";
            if (!string.IsNullOrEmpty(message.Body))
            {
                line += " body=" + message.Body.Replace("\r", "").Replace("\n", "\\n");
            }
            if (message.Attachments?.Count > 0)
            {
                line += " attachments=" + string.Join(",", message.Attachments.Select(a => a.FullPath));
            }
            StandIn.Device.Open(line);
            return Task.CompletedTask;
        }
    }

    public static class PhoneDialer
    {
        public static void Open(string number)
        {
            // Any number, empty or null included, is recorded; the real PhoneDialer.Open throws
            // ArgumentNullException for a blank number.
            StandIn.Device.Open("DIAL " + number);
        }
    }

    public enum NavigationMode
    {
        None,
        Driving
    }

    public class MapLaunchOptions
    {
        public string Name { get; set; }

        public NavigationMode NavigationMode { get; set; }
    }

    public static class Map
    {
        public static Task OpenAsync(double latitude, double longitude, MapLaunchOptions options)
        {
            StandIn.Device.Open(string.Format(CultureInfo.InvariantCulture, "MAP {0},{1} name={2} mode={3}", latitude, longitude, options?.Name, options?.NavigationMode));
            return Task.CompletedTask;
        }
    }

    public class ShareFile : FileBase
    {
        public ShareFile(string fullPath) : base(fullPath)
        {
        }
    }

    public class ShareRequestBase
    {
        public string Title { get; set; }
    }

    public class ShareFileRequest : ShareRequestBase
    {
        public ShareFile File { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareFileRequest request)
        {
            ExperimentalFeatures.Verify("ShareFileRequest_Experimental");
            StandIn.Device.Open($"SHARE {request.File?.FullPath} title={request.Title}");
            return Task.CompletedTask;
        }
    }
}
