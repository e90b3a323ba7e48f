// Stand-in for the Xamarin.Forms platform (what the Android/iOS renderers and the UI thread do): a main-thread queue and
// SynchronizationContext, alerts answered by the host, opened URIs, and a small API to look at and drive the screen.
//
// Xamarin.Forms.StandIn.Platform (stand-in only, for the host and the tests):
//   Init(runtimePlatform)       fresh device: the calling thread becomes the main thread (its SynchronizationContext posts to
//                               the queue); queue, timers, alerts, URIs, DependencyService and MessagingCenter are cleared.
//   Start(app) / Sleep() / Resume()   Application.OnStart (then Appearing of the visible page) / OnSleep / OnResume.
//   RunUntilIdle(timeout)       pumps the queue (and due timers) until it is empty, no work is in flight (BeginWork/EndWork,
//                               async void methods started on the main thread, unless an alert waits) and QuietPeriod has
//                               passed; false on timeout. Exceptions thrown by queued work go to Errors (and stderr).
//   Alerts / CurrentAlert       pending DisplayAlert/DisplayActionSheet; PendingAlert.Answer(button) completes its task.
//   OpenedUris                  Device.OpenUri calls (also printed as "OPEN <uri>").
//   VisiblePages / CurrentPage  top modal page or main page, down through NavigationPage/TabbedPage.CurrentPage.
//   GetChildren(element)        logical children (layout children, content, cells, pages; a Label's spans).
//   Tap(element)                the nearest element from there up that takes a tap: Button, ToolbarItem/MenuItem, ListView
//                               row, Switch, Entry (focus), tap gesture recognizers, or a registered TapHandlers entry
//                               (input-transparent ones are passed over; false if hidden or a disabled one is met).
//   EnterText(element, text, complete)  types into the Entry/Editor/SearchBar at or inside element (Completed if asked).
//   GoBack()                    dismisses the alert, else the hardware back button (false: the app would close).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Forms.StandIn
{
    /// <summary>
    /// Holds the dialogs that the stub's DisplayAlert and DisplayActionSheet leave open, plus a
    /// single-threaded loop standing in for the UI thread. Work posted through
    /// BeginInvokeOnMainThread or MainThreadContext runs only while RunUntilIdle pumps on the
    /// calling thread, and due timers fire only then too. An alert's task completes through that
    /// same queue once Answer or Dismiss removes the alert, so the awaiting code resumes only on a
    /// later pump.
    /// </summary>
    public sealed class PendingAlert
    {
        readonly TaskCompletionSource<string> _answer = new TaskCompletionSource<string>();

        internal PendingAlert(string title, string message, bool isActionSheet, string cancel, string acceptOrDestruction, IEnumerable<string> buttons)
        {
            Title = title;
            Message = message;
            IsActionSheet = isActionSheet;
            Cancel = cancel;
            var list = new List<string>();
            if (isActionSheet)
            {
                Destruction = acceptOrDestruction;
                list.AddRange(buttons?.Where(b => b != null) ?? Enumerable.Empty<string>());
                list.Add(cancel);
                list.Add(acceptOrDestruction);
            }
            else
            {
                Accept = acceptOrDestruction;
                list.Add(acceptOrDestruction);
                list.Add(cancel);
            }
            Buttons = list.Where(b => b != null).ToList();
        }

        public string Title { get; }
        public string Message { get; }
        public bool IsActionSheet { get; }
        public string Accept { get; }
        public string Cancel { get; }
        public string Destruction { get; }
        public IReadOnlyList<string> Buttons { get; }
        internal Task<string> Task => _answer.Task;

        // Presses a button (matched ignoring case); the awaiting code continues on the main thread.
        public void Answer(string button)
        {
            var match = Buttons.FirstOrDefault(b => b == button) ?? Buttons.FirstOrDefault(b => string.Equals(b, button, StringComparison.OrdinalIgnoreCase))
                ?? throw new ArgumentException($"No button \"{button}\" in alert \"{Title}\" ({string.Join(", ", Buttons)})");
            Close(match);
        }

        // Back button / tap outside: the cancel answer.
        public void Dismiss() => Close(Cancel);

        void Close(string result)
        {
            Platform.RemoveAlert(this);
            Platform.BeginInvokeOnMainThread(() => _answer.TrySetResult(result));
        }

        public override string ToString() => $"{(IsActionSheet ? "SHEET" : "ALERT")} {Title}: {Message} [{string.Join("] [", Buttons)}]";
    }

    public static class Platform
    {
        sealed class MainThreadContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => BeginInvokeOnMainThread(() => d(state));

            /// <summary>
            /// Called off the main thread, this blocks until RunUntilIdle runs the callback there.
            /// </summary>
            public override void Send(SendOrPostCallback d, object state)
            {
                if (!IsInvokeRequired)
                {
                    d(state);
                    return;
                }
                using (var done = new ManualResetEventSlim())
                {
                    BeginInvokeOnMainThread(() =>
                    {
                        try
                        {
                            d(state);
                        }
                        finally
                        {
                            done.Set();
                        }
                    });
                    done.Wait();
                }
            }

            public override void OperationStarted() => Interlocked.Increment(ref _asyncOperations);
            public override void OperationCompleted() => Interlocked.Decrement(ref _asyncOperations);
            public override SynchronizationContext CreateCopy() => this;
        }

        sealed class Timer
        {
            public DateTime Due;
            public TimeSpan Interval;
            public Func<bool> Callback;
        }

        static readonly object Gate = new object();
        static readonly Queue<Action> Queue = new Queue<Action>();
        static readonly List<Timer> Timers = new List<Timer>();
        static readonly List<PendingAlert> AlertList = new List<PendingAlert>();
        static readonly List<Uri> Uris = new List<Uri>();
        static readonly List<Exception> ErrorList = new List<Exception>();
        static readonly AutoResetEvent Signal = new AutoResetEvent(false);
        static readonly MainThreadContext Context = new MainThreadContext();
        static Thread _mainThread;
        static int _work;
        static int _asyncOperations;

        public static string RuntimePlatform { get; private set; } = Device.Android;
        public static TimeSpan QuietPeriod { get; set; } = TimeSpan.FromMilliseconds(100);
        public static TimeSpan AsyncQuietPeriod { get; set; } = TimeSpan.FromSeconds(3);
        public static IReadOnlyList<PendingAlert> Alerts { get { lock (Gate) return AlertList.ToList(); } }
        public static PendingAlert CurrentAlert { get { lock (Gate) return AlertList.FirstOrDefault(); } }
        public static IReadOnlyList<Uri> OpenedUris { get { lock (Gate) return Uris.ToList(); } }
        public static IReadOnlyList<Exception> Errors { get { lock (Gate) return ErrorList.ToList(); } }
        public static List<Func<Element, bool>> TapHandlers { get; } = new List<Func<Element, bool>>();
        internal static VisualElement FocusedElement { get; set; }

        public static bool IsInvokeRequired => _mainThread != null && Thread.CurrentThread != _mainThread;

        public static void Init(string runtimePlatform = Device.Android)
        {
            RuntimePlatform = runtimePlatform;
            lock (Gate)
            {
                Queue.Clear();
                Timers.Clear();
                AlertList.Clear();
                Uris.Clear();
                ErrorList.Clear();
            }
            _work = 0;
            _asyncOperations = 0;
            FocusedElement = null;
            DependencyService.Reset();
            MessagingCenter.Reset();
            Application.Current = null;
            BecomeMainThread();
        }

        static void BecomeMainThread()
        {
            _mainThread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(Context);
        }

        public static void Start(Application app)
        {
            app.SendStart();
        }

        public static void Sleep() => Application.Current?.SendSleep();

        public static void Resume() => Application.Current?.SendResume();

        /// <summary>
        /// Unlike Xamarin.Forms, where the UI thread runs the action by itself, the action waits in
        /// the queue until RunUntilIdle dequeues it.
        /// </summary>
        public static void BeginInvokeOnMainThread(Action action)
        {
            lock (Gate)
            {
                Queue.Enqueue(action);
            }
            Signal.Set();
        }

        /// <summary>
        /// Timers fire only from FireTimers inside RunUntilIdle, once their due time has passed,
        /// and not on their own as with Device.StartTimer; a callback that returns true is due
        /// again one interval after it ran.
        /// </summary>
        internal static void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            lock (Gate)
            {
                Timers.Add(new Timer { Due = DateTime.UtcNow + interval, Interval = interval, Callback = callback });
            }
            Signal.Set();
        }

        public static void BeginWork() => Interlocked.Increment(ref _work);

        public static void EndWork()
        {
            Interlocked.Decrement(ref _work);
            Signal.Set();
        }

        internal static Task<T> CompletedOnMainThread<T>(T result)
        {
            var source = new TaskCompletionSource<T>();
            BeginInvokeOnMainThread(() => source.TrySetResult(result));
            return source.Task;
        }

        internal static Task CompletedOnMainThread() => CompletedOnMainThread(true);

        public static bool RunUntilIdle() => RunUntilIdle(TimeSpan.FromSeconds(30));

        public static bool RunUntilIdle(TimeSpan timeout)
        {
            BecomeMainThread();
            var deadline = DateTime.UtcNow + timeout;
            DateTime? quietSince = null;
            while (true)
            {
                Action next = null;
                lock (Gate)
                {
                    if (Queue.Count > 0)
                    {
                        next = Queue.Dequeue();
                    }
                }
                if (next != null)
                {
                    Run(next);
                    quietSince = null;
                    continue;
                }
                var now = DateTime.UtcNow;
                if (FireTimers(now))
                {
                    continue;
                }
                if (Volatile.Read(ref _work) > 0)
                {
                    quietSince = null;
                }
                else
                {
                    quietSince = quietSince ?? now;
                    bool waitingForAsync = Volatile.Read(ref _asyncOperations) > 0 && CurrentAlert == null;
                    if (now - quietSince.Value >= (waitingForAsync ? AsyncQuietPeriod : QuietPeriod))
                    {
                        return true;
                    }
                }
                if (now > deadline)
                {
                    return false;
                }
                Signal.WaitOne(10);
            }
        }

        static bool FireTimers(DateTime now)
        {
            List<Timer> due;
            lock (Gate)
            {
                due = Timers.Where(t => t.Due <= now).ToList();
                Timers.RemoveAll(t => t.Due <= now);
            }
            foreach (var timer in due)
            {
                bool again = false;
                Run(() => again = timer.Callback());
                if (again)
                {
                    timer.Due = DateTime.UtcNow + timer.Interval;
                    lock (Gate)
                    {
                        Timers.Add(timer);
                    }
                }
            }
            return due.Count > 0;
        }

        static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                lock (Gate)
                {
                    ErrorList.Add(ex);
                }
                Console.Error.WriteLine("UNHANDLED EXCEPTION on the main thread: " + ex);
            }
        }

        internal static Task<string> ShowAlert(string title, string message, bool isActionSheet, string cancel, string acceptOrDestruction, string[] buttons)
        {
            var alert = new PendingAlert(title, message, isActionSheet, cancel, acceptOrDestruction, buttons);
            lock (Gate)
            {
                AlertList.Add(alert);
            }
            return alert.Task;
        }

        internal static void RemoveAlert(PendingAlert alert)
        {
            lock (Gate)
            {
                AlertList.Remove(alert);
            }
        }

        /// <summary>
        /// The URI is only recorded and printed; unlike Device.OpenUri in Xamarin.Forms, nothing is
        /// opened.
        /// </summary>
        internal static void OpenUri(Uri uri)
        {
            lock (Gate)
            {
                Uris.Add(uri);
            }
            Console.WriteLine("OPEN " + uri);
        }

        public static IReadOnlyList<Page> VisiblePages
        {
            get
            {
                var pages = new List<Page>();
                for (var page = Application.Current?.TopPage; page != null; page = page.VisibleChild)
                {
                    pages.Add(page);
                }
                return pages;
            }
        }

        public static Page CurrentPage => VisiblePages.LastOrDefault();

        public static IReadOnlyList<Element> GetChildren(Element element)
        {
            if (element is Label label)
            {
                return label.FormattedText?.Spans.Cast<Element>().ToList() ?? new List<Element>();
            }
            return element.Logical.ToList();
        }

        // No real layout: an element on a page that appears gets the size it asked for (or none) instead of -1, so that
        // code waiting for a first layout goes on.
        internal static void LayOut(Element element)
        {
            if (element is VisualElement visual && visual.Width < 0)
            {
                visual.Layout(new Rectangle(0, 0, Math.Max(visual.WidthRequest, 0), Math.Max(visual.HeightRequest, 0)));
            }
            foreach (var child in GetChildren(element))
            {
                LayOut(child);
            }
        }

        public static bool Tap(Element element)
        {
            for (var e = element; e != null; e = e.Parent)
            {
                if (e is VisualElement v && !v.IsVisible)
                {
                    return false;
                }
            }
            for (var e = element; e != null && !(e is Page); e = e.Parent)
            {
                if (e is VisualElement visual && !visual.IsEnabled)
                {
                    return false;
                }
                if (e is VisualElement transparent && transparent.InputTransparent)
                {
                    continue;
                }
                if (TapHandlers.Any(handler => handler(e)))
                {
                    return true;
                }
                switch (e)
                {
                    case Button button:
                        button.SendClicked();
                        return true;
                    case MenuItem item:
                        item.Activate();
                        return true;
                    case Cell cell:
                        var list = cell.Parent as ListView;
                        if (list == null)
                        {
                            cell.OnTapped();
                        }
                        else
                        {
                            list.NotifyRowTapped(list.ItemOf(cell));
                        }
                        return true;
                    case Switch toggle:
                        toggle.IsToggled = !toggle.IsToggled;
                        return true;
                    case Entry entry:
                        entry.Focus();
                        return true;
                }
                var recognizers = (e as View)?.GestureRecognizers ?? (e as GestureElement)?.GestureRecognizers;
                var taps = recognizers?.OfType<TapGestureRecognizer>().Where(tap => tap.HandlesTaps).ToList();
                if (taps?.Count > 0)
                {
                    var sender = e as View;
                    for (var up = e.Parent; sender == null && up != null; up = up.Parent)
                    {
                        sender = up as View;
                    }
                    foreach (var tap in taps)
                    {
                        tap.SendTapped(sender);
                    }
                    return true;
                }
            }
            return false;
        }

        public static bool EnterText(Element element, string text, bool complete = false)
        {
            var target = Find(element, e => e is Entry || e is Editor || e is SearchBar) as InputView;
            if (target == null || !target.IsEnabled)
            {
                return false;
            }
            target.Focus();
            target.SetValue(target is Entry ? Entry.TextProperty : target is Editor ? Editor.TextProperty : SearchBar.TextProperty, text);
            if (complete)
            {
                (target as Entry)?.SendCompleted();
                (target as Editor)?.SendCompleted();
                (target as SearchBar)?.OnSearchButtonPressed();
            }
            return true;
        }

        static Element Find(Element root, Func<Element, bool> match)
        {
            if (match(root))
            {
                return root;
            }
            foreach (var child in root.Logical)
            {
                var found = Find(child, match);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public static bool GoBack()
        {
            var alert = CurrentAlert;
            if (alert != null)
            {
                alert.Dismiss();
                return true;
            }
            return Application.Current?.TopPage?.SendBackButtonPressed() == true;
        }
    }
}
