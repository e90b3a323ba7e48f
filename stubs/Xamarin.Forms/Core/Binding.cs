// Stand-in for Xamarin.Forms (BindingBase, Binding, TemplateBinding and the path evaluation behind them): written from the app's
// callers; no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Xamarin.Forms
{
    public abstract class BindingBase
    {
        BindingMode _mode;

        internal BindingBase()
        {
        }

        public BindingMode Mode
        {
            get => _mode;
            // Setting the mode always succeeds in this stub, while Xamarin.Forms throws
            // ArgumentException for a value that is not a defined BindingMode and
            // InvalidOperationException once the binding has been applied.
            set => _mode = value;
        }

        /// <summary>
        /// StringFormat, TargetNullValue and FallbackValue can be changed at any time here, whereas
        /// Xamarin.Forms throws InvalidOperationException when they are set on a binding that is
        /// already applied.
        /// </summary>
        public string StringFormat { get; set; }
        public object TargetNullValue { get; set; }
        public object FallbackValue { get; set; }

        internal BindableObject Target { get; private set; }
        internal BindableProperty Property { get; private set; }

        internal BindingMode RealizedMode(BindableProperty property) => Mode == BindingMode.Default ? property.DefaultBindingMode : Mode;

        internal virtual void Attach(BindableObject target, BindableProperty property)
        {
            Target = target;
            Property = property;
        }

        internal abstract void Apply(object context);
        internal abstract void ApplyToSource(object value);
        internal abstract void Unapply();
        internal abstract BindingBase Clone();

        internal virtual object GetSourceValue(object value, Type targetType)
        {
            if (value == null && TargetNullValue != null)
            {
                return TargetNullValue;
            }
            if (StringFormat != null)
            {
                return string.Format(StringFormat, value);
            }
            return value;
        }

        internal object DefaultTargetValue => FallbackValue ?? Property.DefaultValue;
    }

    public sealed class Binding : BindingBase
    {
        public const string SelfPath = ".";
        BindingExpression _expression;
        object _context;

        public Binding()
        {
        }

        public Binding(string path, BindingMode mode = BindingMode.Default, IValueConverter converter = null, object converterParameter = null,
            string stringFormat = null, object source = null)
        {
            // A null or blank path is stored as given in this stub, and the parser then treats it
            // like the self path, whereas the Xamarin.Forms constructor throws
            // ArgumentNullException for null and ArgumentException for an empty or whitespace
            // path.
            Path = path;
            Mode = mode;
            Converter = converter;
            ConverterParameter = converterParameter;
            StringFormat = stringFormat;
            Source = source;
        }

        /// <summary>
        /// The setter takes a new path even after Apply; Xamarin.Forms throws
        /// InvalidOperationException for a path change on an applied binding.
        /// </summary>
        public string Path { get; set; } = SelfPath;
        public IValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }
        public object Source { get; set; }

        internal override void Apply(object context)
        {
            _context = context;
            _expression = _expression ?? new BindingExpression(this, Path);
            _expression.Apply(Source ?? context);
        }

        internal override void ApplyToSource(object value) => _expression?.ApplyToSource(value);

        internal override void Unapply()
        {
            _expression?.Unsubscribe();
        }

        internal override BindingBase Clone()
        {
            return new Binding(Path, Mode, Converter, ConverterParameter, StringFormat, Source)
            {
                TargetNullValue = TargetNullValue,
                FallbackValue = FallbackValue
            };
        }

        internal override object GetSourceValue(object value, Type targetType)
        {
            if (Converter != null)
            {
                value = Converter.Convert(value, targetType, ConverterParameter, CultureInfo.CurrentUICulture);
            }
            return base.GetSourceValue(value, targetType);
        }

        internal object GetTargetValue(object value, Type sourceType)
        {
            return Converter != null ? Converter.ConvertBack(value, sourceType, ConverterParameter, CultureInfo.CurrentUICulture) : value;
        }
    }

    public class TemplateBinding : BindingBase
    {
        BindingExpression _expression;

        public TemplateBinding()
        {
        }

        public TemplateBinding(string path, BindingMode mode = BindingMode.Default, IValueConverter converter = null, object converterParameter = null,
            string stringFormat = null)
        {
            Path = path;
            Mode = mode;
            Converter = converter;
            ConverterParameter = converterParameter;
            StringFormat = stringFormat;
        }

        public string Path { get; set; } = Binding.SelfPath;
        public IValueConverter Converter { get; set; }
        public object ConverterParameter { get; set; }

        internal override void Apply(object context)
        {
            _expression = _expression ?? new BindingExpression(this, Path);
            var owner = TemplatedParent(Target as Element);
            if (owner == null)
            {
                _expression.Unsubscribe();
                return;
            }
            _expression.Apply(owner);
        }

        static Element TemplatedParent(Element e)
        {
            for (; e != null; e = e.Parent)
            {
                if (e.TemplateOwner != null)
                {
                    return e.TemplateOwner;
                }
            }
            return null;
        }

        internal override void ApplyToSource(object value) => _expression?.ApplyToSource(value);

        internal override void Unapply() => _expression?.Unsubscribe();

        internal override BindingBase Clone() => new TemplateBinding(Path, Mode, Converter, ConverterParameter, StringFormat);

        internal override object GetSourceValue(object value, Type targetType)
        {
            if (Converter != null)
            {
                value = Converter.Convert(value, targetType, ConverterParameter, CultureInfo.CurrentUICulture);
            }
            return base.GetSourceValue(value, targetType);
        }

        internal object GetTargetValue(object value, Type sourceType)
        {
            return Converter != null ? Converter.ConvertBack(value, sourceType, ConverterParameter, CultureInfo.CurrentUICulture) : value;
        }
    }

    sealed class BindingPathPart
    {
        public string Name;
        public string Index;
        public bool IsIndexer => Index != null;

        public static List<BindingPathPart> Parse(string path)
        {
            var parts = new List<BindingPathPart>();
            path = path?.Trim() ?? "";
            if (path == "" || path == ".")
            {
                return parts;
            }
            foreach (var raw in path.Split('.'))
            {
                var segment = raw.Trim();
                if (segment.Length == 0)
                {
                    continue;
                }
                int bracket = segment.IndexOf('[');
                if (bracket < 0)
                {
                    parts.Add(new BindingPathPart { Name = segment });
                    continue;
                }
                if (bracket > 0)
                {
                    parts.Add(new BindingPathPart { Name = segment.Substring(0, bracket) });
                }
                foreach (var index in segment.Substring(bracket).Split(new[] { '[', ']' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    parts.Add(new BindingPathPart { Index = index.Trim() });
                }
            }
            return parts;
        }

        public bool TryGetValue(object source, out object value)
        {
            value = null;
            if (source == null)
            {
                return false;
            }
            if (!IsIndexer)
            {
                var prop = Reflect.Property(source.GetType(), Name);
                if (prop == null || !prop.CanRead || prop.GetIndexParameters().Length > 0)
                {
                    return false;
                }
                value = prop.GetValue(source);
                return true;
            }
            if (source is IList list && int.TryParse(Index, out var i))
            {
                if (i < 0 || i >= list.Count)
                {
                    return false;
                }
                value = list[i];
                return true;
            }
            var indexer = Reflect.Indexer(source.GetType());
            if (indexer == null)
            {
                return false;
            }
            object key = Index;
            if (!TypeConversion.TryConvert(ref key, indexer.GetIndexParameters()[0].ParameterType))
            {
                return false;
            }
            try
            {
                value = indexer.GetValue(source, new[] { key });
                return true;
            }
            catch (TargetInvocationException)
            {
                return false;
            }
        }

        public Type ValueType(object source)
        {
            if (!IsIndexer)
            {
                return Reflect.Property(source.GetType(), Name)?.PropertyType;
            }
            return Reflect.Indexer(source.GetType())?.PropertyType ?? typeof(object);
        }

        public void SetValue(object source, object value)
        {
            if (!IsIndexer)
            {
                var prop = Reflect.Property(source.GetType(), Name);
                if (prop != null && prop.CanWrite && TypeConversion.TryConvert(ref value, prop.PropertyType))
                {
                    prop.SetValue(source, value);
                }
                return;
            }
            if (source is IList list && int.TryParse(Index, out var i))
            {
                list[i] = value;
                return;
            }
            var indexer = Reflect.Indexer(source.GetType());
            object key = Index;
            if (indexer != null && indexer.CanWrite && TypeConversion.TryConvert(ref key, indexer.GetIndexParameters()[0].ParameterType)
                && TypeConversion.TryConvert(ref value, indexer.PropertyType))
            {
                indexer.SetValue(source, value, new[] { key });
            }
        }

        public bool Matches(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                return true;
            }
            if (!IsIndexer)
            {
                return propertyName == Name;
            }
            return propertyName == "Item" || propertyName == "Item[]" || propertyName == $"Item[{Index}]" || propertyName == Index;
        }
    }

    static class Reflect
    {
        static readonly Dictionary<(Type, string), PropertyInfo> Cache = new Dictionary<(Type, string), PropertyInfo>();

        public static PropertyInfo Property(Type type, string name)
        {
            lock (Cache)
            {
                if (!Cache.TryGetValue((type, name), out var prop))
                {
                    for (var t = type; t != null && prop == null; t = t.BaseType)
                    {
                        prop = t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                            .FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0);
                    }
                    if (prop == null && type.IsInterface)
                    {
                        prop = type.GetInterfaces().Select(i => i.GetProperty(name)).FirstOrDefault(p => p != null);
                    }
                    Cache[(type, name)] = prop;
                }
                return prop;
            }
        }

        public static PropertyInfo Indexer(Type type)
        {
            return Property(type, "[indexer]") ?? FindIndexer(type);
        }

        static PropertyInfo FindIndexer(Type type)
        {
            PropertyInfo found = null;
            for (var t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(p => p.GetIndexParameters().Length == 1);
            }
            if (found == null)
            {
                found = type.GetInterfaces().SelectMany(i => i.GetProperties()).FirstOrDefault(p => p.GetIndexParameters().Length == 1);
            }
            lock (Cache)
            {
                Cache[(type, "[indexer]")] = found;
            }
            return found;
        }
    }

    sealed class BindingExpression
    {
        readonly BindingBase _binding;
        readonly List<BindingPathPart> _parts;
        readonly List<(object Source, BindingPathPart Part, PropertyChangedEventHandler Handler, NotifyCollectionChangedEventHandler CollectionHandler)> _subscriptions =
            new List<(object, BindingPathPart, PropertyChangedEventHandler, NotifyCollectionChangedEventHandler)>();
        object _source;

        public BindingExpression(BindingBase binding, string path)
        {
            _binding = binding;
            _parts = BindingPathPart.Parse(path);
        }

        public void Apply(object source)
        {
            _source = source;
            Evaluate();
        }

        void Evaluate()
        {
            Unsubscribe();
            var target = _binding.Target;
            var property = _binding.Property;
            if (target == null)
            {
                return;
            }
            var mode = _binding.RealizedMode(property);
            bool subscribe = mode != BindingMode.OneTime;
            object current = _source;
            bool ok = true;
            foreach (var part in _parts)
            {
                if (current == null)
                {
                    ok = false;
                    break;
                }
                if (subscribe)
                {
                    Subscribe(current, part);
                }
                if (!part.TryGetValue(current, out current))
                {
                    ok = false;
                    break;
                }
            }
            if (mode == BindingMode.OneWayToSource)
            {
                ApplyToSource(target.GetValue(property));
                return;
            }
            object value = ok ? _binding.GetSourceValue(current, property.ReturnType) : _binding.DefaultTargetValue;
            if (value == BindableProperty.UnsetValue)
            {
                value = _binding.DefaultTargetValue;
            }
            target.SetValueFromBinding(property, value);
        }

        public void ApplyToSource(object value)
        {
            if (_parts.Count == 0)
            {
                return;
            }
            object current = _source;
            for (int i = 0; i < _parts.Count - 1 && current != null; i++)
            {
                if (!_parts[i].TryGetValue(current, out current))
                {
                    return;
                }
            }
            if (current == null)
            {
                return;
            }
            var last = _parts[_parts.Count - 1];
            var sourceType = last.ValueType(current) ?? typeof(object);
            if (_binding is Binding b)
            {
                value = b.GetTargetValue(value, sourceType);
            }
            else if (_binding is TemplateBinding tb)
            {
                value = tb.GetTargetValue(value, sourceType);
            }
            if (value == BindableProperty.UnsetValue)
            {
                return;
            }
            last.SetValue(current, value);
        }

        void Subscribe(object source, BindingPathPart part)
        {
            PropertyChangedEventHandler handler = null;
            NotifyCollectionChangedEventHandler collectionHandler = null;
            if (source is INotifyPropertyChanged npc)
            {
                handler = (s, e) =>
                {
                    if (part.Matches(e.PropertyName))
                    {
                        OnSourceChanged();
                    }
                };
                // This subscribes directly, so the source holds a strong reference to the
                // expression until Unsubscribe runs, unlike Xamarin.Forms, which listens through a
                // weak proxy so the binding can be collected.
                npc.PropertyChanged += handler;
            }
            if (part.IsIndexer && source is INotifyCollectionChanged ncc)
            {
                collectionHandler = (s, e) => OnSourceChanged();
                ncc.CollectionChanged += collectionHandler;
            }
            if (handler != null || collectionHandler != null)
            {
                _subscriptions.Add((source, part, handler, collectionHandler));
            }
        }

        void OnSourceChanged()
        {
            if (StandIn.Platform.IsInvokeRequired)
            {
                StandIn.Platform.BeginInvokeOnMainThread(Evaluate);
            }
            else
            {
                Evaluate();
            }
        }

        public void Unsubscribe()
        {
            foreach (var s in _subscriptions)
            {
                if (s.Handler != null)
                {
                    ((INotifyPropertyChanged)s.Source).PropertyChanged -= s.Handler;
                }
                if (s.CollectionHandler != null)
                {
                    ((INotifyCollectionChanged)s.Source).CollectionChanged -= s.CollectionHandler;
                }
            }
            _subscriptions.Clear();
        }
    }
}
