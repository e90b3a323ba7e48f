// Stand-in for Xamarin.Forms (Device, DependencyService, MessagingCenter, Command, OnPlatform, ViewExtensions):
// written from the app's callers; no rendering, animations finish at once.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Xamarin.Forms
{
    public static class Device
    {
        public const string iOS = "iOS";
        public const string Android = "Android";
        public const string UWP = "UWP";
        public const string macOS = "macOS";
        public const string GTK = "GTK";
        public const string Tizen = "Tizen";
        public const string WPF = "WPF";

        public static string RuntimePlatform => StandIn.Platform.RuntimePlatform;
        public static TargetIdiom Idiom { get; internal set; } = TargetIdiom.Phone;
        public static bool IsInvokeRequired => StandIn.Platform.IsInvokeRequired;

        public static void BeginInvokeOnMainThread(Action action) => StandIn.Platform.BeginInvokeOnMainThread(action);

        public static void StartTimer(TimeSpan interval, Func<bool> callback) => StandIn.Platform.StartTimer(interval, callback);

        public static void OpenUri(Uri uri) => StandIn.Platform.OpenUri(uri);

        public static double GetNamedSize(NamedSize size, Element targetElement) => GetNamedSize(size, targetElement?.GetType());

        /// <summary>
        /// Fixed sizes stand in for the platform's own font sizes, which Xamarin.Forms gets from
        /// the running platform. Only iOS is told apart, and the element type is ignored.
        /// </summary>
        public static double GetNamedSize(NamedSize size, Type targetElementType)
        {
            bool ios = RuntimePlatform == iOS;
            switch (size)
            {
                case NamedSize.Micro: return ios ? 12 : 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                default: return ios ? 17 : 14;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class DependencyAttribute : Attribute
    {
        public DependencyAttribute(Type implementorType)
        {
            Implementor = implementorType;
        }

        internal Type Implementor { get; }
    }

    // Registered types and [assembly: Dependency(typeof(X))] types of every loaded assembly; Resolve also creates a concrete
    // class that nobody registered.
    public static class DependencyService
    {
        static readonly object Gate = new object();
        static readonly List<Type> Types = new List<Type>();
        static readonly Dictionary<Type, Type> Implementations = new Dictionary<Type, Type>();
        static readonly Dictionary<Type, object> Instances = new Dictionary<Type, object>();
        static readonly HashSet<Assembly> Scanned = new HashSet<Assembly>();

        internal static void Reset()
        {
            lock (Gate)
            {
                Types.Clear();
                Implementations.Clear();
                Instances.Clear();
                Scanned.Clear();
            }
        }

        public static void Register<T>() where T : class => Register(typeof(T));

        public static void Register<T, TImpl>() where T : class where TImpl : class, T
        {
            lock (Gate)
            {
                Implementations[typeof(T)] = typeof(TImpl);
                Instances.Remove(typeof(T));
            }
        }

        public static void RegisterSingleton<T>(T instance) where T : class
        {
            lock (Gate)
            {
                Implementations[typeof(T)] = instance.GetType();
                Instances[typeof(T)] = instance;
            }
        }

        static void Register(Type type)
        {
            lock (Gate)
            {
                if (!Types.Contains(type))
                {
                    Types.Add(type);
                }
            }
        }

        public static T Get<T>(DependencyFetchTarget fetchTarget = DependencyFetchTarget.GlobalInstance) where T : class
        {
            return (T)Fetch(typeof(T), fetchTarget, false);
        }

        public static T Resolve<T>(DependencyFetchTarget fallbackFetchTarget = DependencyFetchTarget.GlobalInstance) where T : class
        {
            return (T)Fetch(typeof(T), fallbackFetchTarget, true);
        }

        static object Fetch(Type target, DependencyFetchTarget fetchTarget, bool createConcrete)
        {
            lock (Gate)
            {
                if (fetchTarget == DependencyFetchTarget.GlobalInstance && Instances.TryGetValue(target, out var existing))
                {
                    return existing;
                }
                var implementor = Implementor(target);
                if (implementor == null && createConcrete && !target.IsAbstract && !target.IsInterface && target.GetConstructor(Type.EmptyTypes) != null)
                {
                    implementor = target;
                }
                if (implementor == null)
                {
                    return null;
                }
                if (fetchTarget == DependencyFetchTarget.GlobalInstance && Instances.TryGetValue(implementor, out existing))
                {
                    Instances[target] = existing;
                    return existing;
                }
                var instance = Activator.CreateInstance(implementor, true);
                if (fetchTarget == DependencyFetchTarget.GlobalInstance)
                {
                    Instances[target] = instance;
                    Instances[implementor] = instance;
                }
                return instance;
            }
        }

        static Type Implementor(Type target)
        {
            if (Implementations.TryGetValue(target, out var type))
            {
                return type;
            }
            ScanAssemblies();
            type = Types.FirstOrDefault(t => target.IsAssignableFrom(t) && !t.IsAbstract);
            if (type != null)
            {
                Implementations[target] = type;
            }
            return type;
        }

        static void ScanAssemblies()
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (!Scanned.Add(assembly) || assembly.IsDynamic)
                {
                    continue;
                }
                try
                {
                    foreach (var attribute in assembly.GetCustomAttributes<DependencyAttribute>())
                    {
                        if (!Types.Contains(attribute.Implementor))
                        {
                            Types.Add(attribute.Implementor);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }

    public class MessagingCenter
    {
        sealed class Subscription
        {
            public object Subscriber;
            public string Message;
            public Type SenderType;
            public Type ArgsType;
            public object Source;
            public Action<object, object> Callback;
        }

        /// <summary>
        /// Subscribers are held by strong references, so one that never unsubscribes is never
        /// garbage-collected. Xamarin.Forms holds subscribers weakly and drops them once they are
        /// collected.
        /// </summary>
        static readonly List<Subscription> Subscriptions = new List<Subscription>();

        internal static void Reset()
        {
            lock (Subscriptions)
            {
                Subscriptions.Clear();
            }
        }

        public static void Send<TSender, TArgs>(TSender sender, string message, TArgs args) where TSender : class
            => Deliver(sender, message, typeof(TSender), typeof(TArgs), args);

        public static void Send<TSender>(TSender sender, string message) where TSender : class
            => Deliver(sender, message, typeof(TSender), null, null);

        public static void Subscribe<TSender, TArgs>(object subscriber, string message, Action<TSender, TArgs> callback, TSender source = null) where TSender : class
            => Add(subscriber, message, typeof(TSender), typeof(TArgs), source, (s, a) => callback((TSender)s, (TArgs)a));

        public static void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback, TSender source = null) where TSender : class
            => Add(subscriber, message, typeof(TSender), null, source, (s, a) => callback((TSender)s));

        public static void Unsubscribe<TSender, TArgs>(object subscriber, string message) where TSender : class
            => Remove(subscriber, message, typeof(TSender), typeof(TArgs));

        public static void Unsubscribe<TSender>(object subscriber, string message) where TSender : class
            => Remove(subscriber, message, typeof(TSender), null);

        static void Add(object subscriber, string message, Type senderType, Type argsType, object source, Action<object, object> callback)
        {
            if (subscriber == null)
            {
                throw new ArgumentNullException(nameof(subscriber));
            }
            if (callback == null)
            {
                throw new ArgumentNullException(nameof(callback));
            }
            lock (Subscriptions)
            {
                Subscriptions.Add(new Subscription
                {
                    Subscriber = subscriber,
                    Message = message,
                    SenderType = senderType,
                    ArgsType = argsType,
                    Source = source,
                    Callback = callback
                });
            }
        }

        static void Remove(object subscriber, string message, Type senderType, Type argsType)
        {
            lock (Subscriptions)
            {
                Subscriptions.RemoveAll(s => s.Subscriber == subscriber && s.Message == message && s.SenderType == senderType && s.ArgsType == argsType);
            }
        }

        static void Deliver(object sender, string message, Type senderType, Type argsType, object args)
        {
            if (sender == null)
            {
                throw new ArgumentNullException(nameof(sender));
            }
            List<Subscription> targets;
            lock (Subscriptions)
            {
                // Because of IsAssignableFrom, a subscription for a base sender type also receives
                // messages sent with a derived TSender. Xamarin.Forms matches the sender type
                // exactly.
                targets = Subscriptions.Where(s => s.Message == message && s.SenderType.IsAssignableFrom(senderType) && s.ArgsType == argsType
                    && (s.Source == null || s.Source == sender)).ToList();
            }
            foreach (var target in targets)
            {
                bool live;
                lock (Subscriptions)
                {
                    live = Subscriptions.Contains(target);
                }
                if (live)
                {
                    target.Callback(sender, args);
                }
            }
        }
    }

    public class Command : ICommand
    {
        readonly Action<object> _execute;
        readonly Func<object, bool> _canExecute;

        public Command(Action<object> execute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
        }

        public Command(Action execute) : this(o => execute())
        {
            if (execute == null)
            {
                throw new ArgumentNullException(nameof(execute));
            }
        }

        public Command(Action<object> execute, Func<object, bool> canExecute) : this(execute)
        {
            _canExecute = canExecute ?? throw new ArgumentNullException(nameof(canExecute));
        }

        public Command(Action execute, Func<bool> canExecute) : this(o => execute(), o => canExecute())
        {
            if (execute == null || canExecute == null)
            {
                throw new ArgumentNullException(execute == null ? nameof(execute) : nameof(canExecute));
            }
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => _canExecute?.Invoke(parameter) ?? true;

        public void Execute(object parameter) => _execute(parameter);

        public void ChangeCanExecute() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }

    public sealed class Command<T> : Command
    {
        public Command(Action<T> execute) : base(o =>
        {
            if (TryParameter(o, out var value))
            {
                execute(value);
            }
        })
        {
        }

        public Command(Action<T> execute, Func<T, bool> canExecute) : base(o =>
        {
            if (TryParameter(o, out var value))
            {
                execute(value);
            }
        }, o => TryParameter(o, out var value) && canExecute(value))
        {
        }

        static bool TryParameter(object o, out T value)
        {
            value = default(T);
            if (o is T t)
            {
                value = t;
                return true;
            }
            if (o == null)
            {
                return !typeof(T).IsValueType || Nullable.GetUnderlyingType(typeof(T)) != null;
            }
            // Converting a parameter of another type goes beyond Xamarin.Forms, whose Command<T>
            // does not convert parameters.
            if (TypeConversion.TryConvert(ref o, typeof(T)) && o is T converted)
            {
                value = converted;
                return true;
            }
            return false;
        }
    }

    [ContentProperty("Value")]
    public class On
    {
        public IList<string> Platform { get; set; }
        public object Value { get; set; }
    }

    [ContentProperty("Platforms")]
    public class OnPlatform<T>
    {
        T _android;
        T _ios;
        T _winPhone;
        bool _hasAndroid;
        bool _hasIos;
        bool _hasWinPhone;

        public OnPlatform()
        {
            Platforms = new List<On>();
        }

        public T Default { get; set; }
        public IList<On> Platforms { get; }

        public T Android
        {
            get => _android;
            set
            {
                _hasAndroid = true;
                _android = value;
            }
        }

        public T iOS
        {
            get => _ios;
            set
            {
                _hasIos = true;
                _ios = value;
            }
        }

        public T WinPhone
        {
            get => _winPhone;
            set
            {
                _hasWinPhone = true;
                _winPhone = value;
            }
        }

        public static implicit operator T(OnPlatform<T> onPlatform)
        {
            var platform = Device.RuntimePlatform;
            foreach (var on in onPlatform.Platforms)
            {
                if (on.Platform != null && on.Platform.Contains(platform))
                {
                    object value = on.Value;
                    return TypeConversion.TryConvert(ref value, typeof(T)) ? (T)value : default(T);
                }
            }
            if (platform == Device.iOS && onPlatform._hasIos)
            {
                return onPlatform._ios;
            }
            if (platform == Device.Android && onPlatform._hasAndroid)
            {
                return onPlatform._android;
            }
            if (platform == Device.UWP && onPlatform._hasWinPhone)
            {
                return onPlatform._winPhone;
            }
            return onPlatform.Default;
        }
    }

    // The final value is set at once; the returned task completes on the next turn of the main-thread queue.
    public static class ViewExtensions
    {
        static Task<bool> Done(Action apply)
        {
            apply();
            return StandIn.Platform.CompletedOnMainThread(false);
        }

        /// <summary>
        /// The length and easing arguments of these methods are ignored.
        /// </summary>
        public static Task<bool> FadeTo(this VisualElement view, double opacity, uint length = 250, Easing easing = null) => Done(() => view.Opacity = opacity);
        public static Task<bool> LayoutTo(this VisualElement view, Rectangle bounds, uint length = 250, Easing easing = null) => Done(() => view.Layout(bounds));
        public static Task<bool> RotateTo(this VisualElement view, double rotation, uint length = 250, Easing easing = null) => Done(() => view.Rotation = rotation);
        public static Task<bool> ScaleTo(this VisualElement view, double scale, uint length = 250, Easing easing = null) => Done(() => view.Scale = scale);

        public static Task<bool> TranslateTo(this VisualElement view, double x, double y, uint length = 250, Easing easing = null) => Done(() =>
        {
            view.TranslationX = x;
            view.TranslationY = y;
        });

        /// <summary>
        /// The body is empty because the animations above leave nothing running to cancel.
        /// Xamarin.Forms aborts the view's running animations here.
        /// </summary>
        public static void CancelAnimations(VisualElement view)
        {
        }
    }
}
