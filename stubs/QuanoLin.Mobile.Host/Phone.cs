// Stand-in for the phone itself (the Android/iOS app project and the person holding it): starts the stand-in platform and the
// app, then takes one command a line from standard input, runs the main thread until the app is idle and shows the screen.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Plugin.Media.StandIn;
using Refractored.XamForms.PullToRefresh;
using Refractored.XamForms.PullToRefresh.StandIn;
using SymeFen.Mobile.Controls;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.StandIn;

namespace QuanoLin.Mobile.Host
{
    public static class Phone
    {
        public const string Ready = "--- ready";

        sealed class CommandException : Exception
        {
            public CommandException(string message) : base(message)
            {
            }
        }

        static int _errorsShown;

        public static int Run(string[] args, Func<Application> createApp)
        {
            var data = "./.quanolin-device";
            var platform = Xamarin.Forms.Device.Android;
            for (var i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length)
                {
                    data = args[++i];
                }
                else if (args[i] == "--platform" && i + 1 < args.Length && new[] { "android", "ios" }.Contains(args[i + 1].ToLowerInvariant()))
                {
                    platform = args[++i].ToLowerInvariant() == "ios" ? Xamarin.Forms.Device.iOS : Xamarin.Forms.Device.Android;
                }
                else
                {
                    Console.Error.WriteLine("usage: QuanoLin.Mobile.Host [--data <folder>] [--platform Android|iOS]");
                    return 2;
                }
            }
            Console.OutputEncoding = Encoding.UTF8;
            Xamarin.Essentials.StandIn.Device.DataDirectory = Directory.CreateDirectory(data).FullName;
            Xamarin.Essentials.StandIn.Device.Platform = platform == Xamarin.Forms.Device.iOS ? DevicePlatform.iOS : DevicePlatform.Android;
            Platform.Init(platform);
            Platform.TapHandlers.Add(e => XamEffects.StandIn.Touch.Tap(e));
            try
            {
                Platform.Start(createApp());
            }
            catch (Exception ex)
            {
                Crashed(ex);
            }
            Show();
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                try
                {
                    Execute(line.Trim());
                }
                catch (CommandException ex)
                {
                    Console.WriteLine("ERROR " + ex.Message);
                }
                catch (Exception ex)
                {
                    Crashed(ex);
                }
                Show();
            }
            try
            {
                Platform.Sleep();
                Platform.RunUntilIdle(TimeSpan.FromSeconds(5));
            }
            catch (Exception ex)
            {
                Crashed(ex);
            }
            return 0;
        }

        static void Crashed(Exception ex)
        {
            Console.Error.WriteLine("CRASH " + ex);
            Console.WriteLine($"ERROR the app threw {ex.GetType().Name}: {ex.Message}");
        }

        // Runs the main thread until the app is idle, reports what it threw meanwhile, prints the screen and the ready line.
        static void Show()
        {
            try
            {
                Platform.RunUntilIdle();
                var errors = Platform.Errors;
                foreach (var error in errors.Skip(_errorsShown))
                {
                    Console.WriteLine($"ERROR the app threw {error.GetType().Name}: {error.Message}");
                }
                _errorsShown = errors.Count;
                Console.WriteLine(Screen.Render());
            }
            catch (Exception ex)
            {
                Crashed(ex);
            }
            Console.WriteLine(Ready);
        }

        static void Execute(string line)
        {
            var space = line.IndexOf(' ');
            var verb = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
            var rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            if (rest == "" && new[] { "tap", "type", "enter", "pick", "date", "toggle", "answer", "tab", "photo", "wait" }.Contains(verb))
            {
                throw new CommandException($"{verb}: what?");
            }
            switch (verb)
            {
                case "":
                case "show":
                    return;
                case "tap":
                    Tap(rest);
                    return;
                case "type":
                case "enter":
                    Type(rest, verb == "enter");
                    return;
                case "pick":
                    Pick(rest);
                    return;
                case "date":
                    var (dateName, value) = Split(rest);
                    var picker = (DatePicker)Need(dateName, e => e is DatePicker);
                    Enabled(picker, dateName);
                    picker.Date = DateTime.TryParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
                        ? date : throw new CommandException($"date: \"{value}\" is not yyyy-MM-dd");
                    return;
                case "toggle":
                    var toggle = Need(rest, e => e is Switch || e is Checkbox, false) ?? Need(rest);
                    if (toggle is Switch s)
                    {
                        Enabled(s, rest);
                        s.IsToggled = !s.IsToggled;
                    }
                    else
                    {
                        TapElement(toggle, rest);
                    }
                    return;
                case "answer":
                    Answer(rest);
                    return;
                case "back":
                    // On Android, back on the first page leaves the app; here, if nothing can go
                    // back, the command fails with an error and the app keeps running.
                    if (!Platform.GoBack())
                    {
                        throw new CommandException("back: nothing to go back to (the app would close)");
                    }
                    return;
                case "tab":
                    var tabs = Platform.VisiblePages.OfType<TabbedPage>().LastOrDefault() ?? throw new CommandException("tab: no tabs on screen");
                    tabs.CurrentPage = Choose(tabs.Children, p => p.Title, rest) ?? throw new CommandException($"tab: no tab \"{rest}\"");
                    return;
                case "pull":
                    Pull();
                    return;
                case "photo":
                    // A phone would take the picture with its camera or pick it from the gallery;
                    // here the picture must be a file that exists on disk, and it is queued by its
                    // path.
                    if (!File.Exists(rest))
                    {
                        throw new CommandException($"photo: no file {rest}");
                    }
                    MediaQueue.Enqueue(rest);
                    Console.WriteLine("PHOTO queued " + Path.GetFullPath(rest));
                    return;
                case "wait":
                    Wait(rest);
                    return;
            }
            throw new CommandException($"unknown command \"{verb}\" (show, tap, type, enter, pick, date, toggle, answer, back, tab, pull, photo, wait, quit)");
        }

        static Element Need(string query, Func<Element, bool> filter = null, bool required = true)
        {
            var found = Screen.Find(query, filter);
            if (found == null && required)
            {
                throw new CommandException($"no such element on screen: \"{query}\"");
            }
            return found;
        }

        static void Enabled(VisualElement element, string query)
        {
            if (!element.IsEnabled)
            {
                throw new CommandException($"\"{query}\" is disabled");
            }
        }

        static (string, string) Split(string rest)
        {
            var at = rest.IndexOf('=');
            if (at < 0)
            {
                throw new CommandException("expected <name> = <value>");
            }
            return (rest.Substring(0, at).Trim(), rest.Substring(at + 1).Trim());
        }

        static T Choose<T>(System.Collections.Generic.IEnumerable<T> items, Func<T, string> text, string query)
        {
            var list = items.ToList();
            return list.FirstOrDefault(i => string.Equals(text(i)?.Trim(), query, StringComparison.OrdinalIgnoreCase))
                ?? list.FirstOrDefault(i => text(i)?.IndexOf(query, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        static void Tap(string query)
        {
            if (Platform.CurrentAlert != null)
            {
                Answer(query);
                return;
            }
            var slash = query.LastIndexOf(" / ", StringComparison.Ordinal);
            if (slash > 0)
            {
                var part = query.Substring(slash + 3).Trim();
                TapElement(Screen.PartOf(Need(query.Substring(0, slash).Trim(), e => e is Cell), part) ?? throw new CommandException($"no part \"{part}\" in that row"), query);
                return;
            }
            var element = Need(query, null, false);
            var tabs = Platform.VisiblePages.OfType<TabbedPage>().LastOrDefault();
            var tab = element == null && tabs != null ? Choose(tabs.Children, p => p.Title, query) : null;
            if (tab != null)
            {
                tabs.CurrentPage = tab;
                return;
            }
            TapElement(element ?? Need(query), query);
        }

        static void TapElement(Element element, string query)
        {
            if (!Platform.Tap(element))
            {
                throw new CommandException($"\"{query}\" does not take a tap{(element is VisualElement v && !v.IsEnabled ? " (disabled)" : "")}");
            }
        }

        static void Type(string rest, bool complete)
        {
            var (query, text) = rest.Contains('=') ? Split(rest) : (rest, (string)null);
            if (text == null && !complete)
            {
                throw new CommandException("type: expected <entry> = <text>");
            }
            var input = (Entry)Need(query, e => e is Entry);
            text = text ?? input.Text;
            if (!Platform.EnterText(input, text, complete))
            {
                throw new CommandException($"\"{query}\" is disabled");
            }
        }

        // A picker (the app's ListPicker) is tapped open, then the item is tapped on the list it shows.
        static void Pick(string rest)
        {
            var (query, item) = Split(rest);
            TapElement(Need(query), query);
            Platform.RunUntilIdle();
            Tap(item);
        }

        static void Answer(string button)
        {
            var alert = Platform.CurrentAlert ?? throw new CommandException("answer: no alert on screen");
            alert.Answer(Choose(alert.Buttons, b => b, button) ?? throw new CommandException($"answer: no button \"{button}\" in {alert}"));
        }

        static void Pull()
        {
            var shown = Screen.Shown().Select(s => s.Element).ToList();
            var layout = shown.OfType<PullToRefreshLayout>().LastOrDefault();
            if (layout != null)
            {
                if (!Gestures.Pull(layout))
                {
                    throw new CommandException("pull: the page does not refresh now");
                }
                return;
            }
            var list = shown.OfType<ListView>().FirstOrDefault(l => l.IsPullToRefreshEnabled) ?? throw new CommandException("pull: nothing to pull on this page");
            if (list.IsRefreshing || !list.IsEnabled)
            {
                throw new CommandException("pull: the list does not refresh now");
            }
            list.BeginRefresh();
        }

        static void Wait(string rest)
        {
            var seconds = 10.0;
            var last = rest.LastIndexOf(' ');
            if (last > 0 && double.TryParse(rest.Substring(last + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out var given))
            {
                seconds = given;
                rest = rest.Substring(0, last).Trim();
            }
            var deadline = DateTime.UtcNow.AddSeconds(seconds);
            while (Screen.Render().IndexOf(rest, StringComparison.OrdinalIgnoreCase) < 0)
            {
                if (DateTime.UtcNow > deadline)
                {
                    throw new CommandException($"wait: \"{rest}\" not on screen after {seconds} s");
                }
                Platform.RunUntilIdle(TimeSpan.FromMilliseconds(250));
            }
        }
    }
}
