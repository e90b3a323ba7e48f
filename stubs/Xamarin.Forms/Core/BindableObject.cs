// Stand-in for Xamarin.Forms (BindableObject, BindableProperty, value conversion): written from the app's callers; no rendering.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Xamarin.Forms
{
    public enum BindingMode
    {
        Default,
        TwoWay,
        OneWay,
        OneWayToSource,
        OneTime
    }

    public delegate void PropertyChangingEventHandler(object sender, PropertyChangingEventArgs e);

    public class PropertyChangingEventArgs : EventArgs
    {
        public PropertyChangingEventArgs(string propertyName)
        {
            PropertyName = propertyName;
        }

        public virtual string PropertyName { get; }
    }

    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public sealed class BindablePropertyKey
    {
        internal BindablePropertyKey(BindableProperty property)
        {
            BindableProperty = property;
        }

        public BindableProperty BindableProperty { get; }
    }

    public sealed class BindableProperty
    {
        public delegate bool ValidateValueDelegate(BindableObject bindable, object value);
        public delegate void BindingPropertyChangedDelegate(BindableObject bindable, object oldValue, object newValue);
        public delegate void BindingPropertyChangingDelegate(BindableObject bindable, object oldValue, object newValue);
        public delegate object CoerceValueDelegate(BindableObject bindable, object value);
        public delegate object CreateDefaultValueDelegate(BindableObject bindable);

        public static readonly object UnsetValue = new object();

        BindableProperty(string propertyName, Type returnType, Type declaringType, object defaultValue, BindingMode defaultBindingMode,
            ValidateValueDelegate validateValue, BindingPropertyChangedDelegate propertyChanged, BindingPropertyChangingDelegate propertyChanging,
            CoerceValueDelegate coerceValue, CreateDefaultValueDelegate defaultValueCreator, bool isReadOnly)
        {
            PropertyName = propertyName ?? throw new ArgumentNullException(nameof(propertyName));
            ReturnType = returnType ?? throw new ArgumentNullException(nameof(returnType));
            DeclaringType = declaringType;
            if (defaultValue == null && returnType.IsValueType && Nullable.GetUnderlyingType(returnType) == null)
            {
                defaultValue = Activator.CreateInstance(returnType);
            }
            else if (defaultValue != null && !TypeConversion.TryConvert(ref defaultValue, returnType))
            {
                throw new ArgumentException($"Default value did not match return type for {propertyName}");
            }
            DefaultValue = defaultValue;
            DefaultBindingMode = defaultBindingMode == BindingMode.Default ? BindingMode.OneWay : defaultBindingMode;
            ValidateValue = validateValue;
            PropertyChanged = propertyChanged;
            PropertyChanging = propertyChanging;
            CoerceValue = coerceValue;
            DefaultValueCreator = defaultValueCreator;
            IsReadOnly = isReadOnly;
        }

        public string PropertyName { get; }
        public Type ReturnType { get; }
        public Type DeclaringType { get; }
        public object DefaultValue { get; }
        public BindingMode DefaultBindingMode { get; }
        public bool IsReadOnly { get; }
        internal ValidateValueDelegate ValidateValue { get; }
        internal BindingPropertyChangedDelegate PropertyChanged { get; }
        internal BindingPropertyChangingDelegate PropertyChanging { get; }
        internal CoerceValueDelegate CoerceValue { get; }
        internal CreateDefaultValueDelegate DefaultValueCreator { get; }

        public static BindableProperty Create(string propertyName, Type returnType, Type declaringType, object defaultValue = null,
            BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate validateValue = null,
            BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangingDelegate propertyChanging = null,
            CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
        {
            return new BindableProperty(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue,
                propertyChanged, propertyChanging, coerceValue, defaultValueCreator, false);
        }

        public static BindableProperty CreateAttached(string propertyName, Type returnType, Type declaringType, object defaultValue,
            BindingMode defaultBindingMode = BindingMode.OneWay, ValidateValueDelegate validateValue = null,
            BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangingDelegate propertyChanging = null,
            CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
        {
            return Create(propertyName, returnType, declaringType, defaultValue, defaultBindingMode, validateValue, propertyChanged,
                propertyChanging, coerceValue, defaultValueCreator);
        }

        public static BindablePropertyKey CreateReadOnly(string propertyName, Type returnType, Type declaringType, object defaultValue,
            BindingMode defaultBindingMode = BindingMode.OneWayToSource, ValidateValueDelegate validateValue = null,
            BindingPropertyChangedDelegate propertyChanged = null, BindingPropertyChangingDelegate propertyChanging = null,
            CoerceValueDelegate coerceValue = null, CreateDefaultValueDelegate defaultValueCreator = null)
        {
            return new BindablePropertyKey(new BindableProperty(propertyName, returnType, declaringType, defaultValue, defaultBindingMode,
                validateValue, propertyChanged, propertyChanging, coerceValue, defaultValueCreator, true));
        }

        public override string ToString() => $"{DeclaringType?.Name}.{PropertyName}";
    }

    public abstract class BindableObject : INotifyPropertyChanged
    {
        [Flags]
        internal enum SetFlags
        {
            None = 0,
            Manual = 1,
            FromStyle = 2,
            FromBinding = 4,
            ClearOneWay = 8,
            ClearDynamic = 16
        }

        internal sealed class Slot
        {
            public object Value;
            public object Original;
            public bool Manual;
            public bool FromStyle;
            public BindingBase Binding;
            public bool BindingFromStyle;
            public string DynamicKey;
            public bool Applying;
        }

        public static readonly BindableProperty BindingContextProperty = BindableProperty.Create(nameof(BindingContext), typeof(object),
            typeof(BindableObject), null, propertyChanged: (b, o, n) => b.OnBindingContextPropertyChanged());

        readonly Dictionary<BindableProperty, Slot> _slots = new Dictionary<BindableProperty, Slot>();
        object _inheritedContext;

        public event PropertyChangedEventHandler PropertyChanged;
        public event PropertyChangingEventHandler PropertyChanging;
        public event EventHandler BindingContextChanged;

        public object BindingContext
        {
            get => GetValue(BindingContextProperty);
            set => SetValue(BindingContextProperty, value);
        }

        internal object InheritedContext => _inheritedContext;

        // Has a template binding or a dynamic resource (looked up again when the element's parents change).
        internal bool HasTreeDependents { get; set; }

        internal Slot GetSlot(BindableProperty property, bool create)
        {
            if (_slots.TryGetValue(property, out var slot) || !create)
            {
                return slot;
            }
            slot = new Slot();
            slot.Value = slot.Original = property.DefaultValueCreator != null ? property.DefaultValueCreator(this) : property.DefaultValue;
            _slots[property] = slot;
            return slot;
        }

        internal IEnumerable<KeyValuePair<BindableProperty, Slot>> Slots => _slots.ToList();

        public object GetValue(BindableProperty property)
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }
            if (_slots.TryGetValue(property, out var slot))
            {
                return slot.Value;
            }
            return property.DefaultValueCreator != null ? GetSlot(property, true).Value : property.DefaultValue;
        }

        public bool IsSet(BindableProperty property)
        {
            var slot = GetSlot(property, false);
            return slot != null && (slot.Manual || slot.FromStyle || slot.Binding != null);
        }

        /// <summary>
        /// A null property fails on IsReadOnly with NullReferenceException, and the key overload
        /// below fails the same way for a null key; Xamarin.Forms throws ArgumentNullException for
        /// both.
        /// </summary>
        public void SetValue(BindableProperty property, object value)
        {
            if (property.IsReadOnly)
            {
                throw new InvalidOperationException($"The BindableProperty \"{property.PropertyName}\" is readonly.");
            }
            SetValueCore(property, value, SetFlags.Manual | SetFlags.ClearOneWay | SetFlags.ClearDynamic);
        }

        public void SetValue(BindablePropertyKey propertyKey, object value)
        {
            SetValueCore(propertyKey.BindableProperty, value, SetFlags.Manual | SetFlags.ClearOneWay | SetFlags.ClearDynamic);
        }

        internal void SetValue(BindableProperty property, object value, bool fromStyle)
        {
            SetValueCore(property, value, (fromStyle ? SetFlags.FromStyle : SetFlags.Manual) | SetFlags.ClearOneWay | SetFlags.ClearDynamic);
        }

        /// <summary>
        /// A read-only property is cleared here without any check; Xamarin.Forms throws
        /// InvalidOperationException unless the BindablePropertyKey overload is used.
        /// </summary>
        public void ClearValue(BindableProperty property)
        {
            var slot = GetSlot(property, false);
            if (slot == null)
            {
                return;
            }
            if (slot.Binding != null)
            {
                RemoveBinding(property, slot);
            }
            slot.Manual = slot.FromStyle = false;
            slot.DynamicKey = null;
            var value = property.DefaultValueCreator != null ? property.DefaultValueCreator(this) : property.DefaultValue;
            if (property == BindingContextProperty)
            {
                value = _inheritedContext;
            }
            slot.Original = value;
            SetActual(property, slot, property.CoerceValue != null ? property.CoerceValue(this, value) : value);
        }

        public void ClearValue(BindablePropertyKey propertyKey) => ClearValue(propertyKey.BindableProperty);

        internal void SetValueCore(BindableProperty property, object value, SetFlags flags)
        {
            var slot = GetSlot(property, true);
            bool fromStyle = (flags & SetFlags.FromStyle) != 0;
            if (fromStyle && (slot.Manual || (slot.Binding != null && !slot.BindingFromStyle)))
            {
                return;
            }
            if (!TypeConversion.TryConvert(ref value, property.ReturnType))
            {
                if ((flags & SetFlags.FromBinding) != 0)
                {
                    return;
                }
                throw new ArgumentException($"Value {value} ({value?.GetType()}) is not valid for {property}", nameof(value));
            }
            if (property.ValidateValue != null && !property.ValidateValue(this, value))
            {
                throw new ArgumentException($"Value is an invalid value for {property.PropertyName}", nameof(value));
            }
            if ((flags & SetFlags.ClearDynamic) != 0)
            {
                slot.DynamicKey = null;
            }
            if ((flags & SetFlags.ClearOneWay) != 0 && slot.Binding != null)
            {
                var mode = slot.Binding.RealizedMode(property);
                if (mode == BindingMode.OneWay || mode == BindingMode.OneTime)
                {
                    RemoveBinding(property, slot);
                }
            }
            if ((flags & SetFlags.Manual) != 0)
            {
                slot.Manual = true;
                slot.FromStyle = false;
            }
            else if (fromStyle)
            {
                slot.FromStyle = true;
            }
            slot.Original = value;
            if (property.CoerceValue != null)
            {
                value = property.CoerceValue(this, value);
            }
            SetActual(property, slot, value);
        }

        internal void CoerceValue(BindableProperty property)
        {
            var slot = GetSlot(property, true);
            SetActual(property, slot, property.CoerceValue != null ? property.CoerceValue(this, slot.Original) : slot.Original);
        }

        void SetActual(BindableProperty property, Slot slot, object value)
        {
            var old = slot.Value;
            if (Equals(old, value))
            {
                return;
            }
            bool fromBinding = slot.Applying;
            slot.Applying = false;
            property.PropertyChanging?.Invoke(this, old, value);
            OnPropertyChanging(property.PropertyName);
            slot.Value = value;
            if (slot.Binding != null && !fromBinding)
            {
                var mode = slot.Binding.RealizedMode(property);
                if (mode == BindingMode.TwoWay || mode == BindingMode.OneWayToSource)
                {
                    slot.Binding.ApplyToSource(value);
                }
            }
            OnPropertyChanged(property.PropertyName);
            property.PropertyChanged?.Invoke(this, old, value);
        }

        internal void SetValueFromBinding(BindableProperty property, object value)
        {
            var slot = GetSlot(property, true);
            slot.Applying = true;
            try
            {
                SetValueCore(property, value, SetFlags.FromBinding);
            }
            finally
            {
                slot.Applying = false;
            }
        }

        public void SetBinding(BindableProperty targetProperty, BindingBase binding) => SetBinding(targetProperty, binding, false);

        internal void SetBinding(BindableProperty targetProperty, BindingBase binding, bool fromStyle)
        {
            if (binding == null)
            {
                throw new ArgumentNullException(nameof(binding));
            }
            var slot = GetSlot(targetProperty, true);
            if (fromStyle && (slot.Manual || (slot.Binding != null && !slot.BindingFromStyle)))
            {
                return;
            }
            if (slot.Binding != null)
            {
                slot.Binding.Unapply();
            }
            slot.Binding = binding;
            slot.BindingFromStyle = fromStyle;
            slot.DynamicKey = null;
            if (!fromStyle)
            {
                slot.Manual = false;
            }
            if (binding.Target != null && binding.Target != this)
            {
                binding = binding.Clone();
                slot.Binding = binding;
            }
            HasTreeDependents |= binding is TemplateBinding;
            binding.Attach(this, targetProperty);
            binding.Apply(ContextFor(targetProperty));
        }

        public void RemoveBinding(BindableProperty property)
        {
            var slot = GetSlot(property, false);
            if (slot?.Binding != null)
            {
                RemoveBinding(property, slot);
            }
        }

        void RemoveBinding(BindableProperty property, Slot slot)
        {
            slot.Binding.Unapply();
            slot.Binding = null;
            slot.BindingFromStyle = false;
        }

        internal BindingBase GetBinding(BindableProperty property) => GetSlot(property, false)?.Binding;

        object ContextFor(BindableProperty property) => property == BindingContextProperty ? _inheritedContext : BindingContext;

        protected void ApplyBindings()
        {
            foreach (var kv in Slots)
            {
                if (kv.Value.Binding != null && kv.Key != BindingContextProperty)
                {
                    kv.Value.Binding.Apply(BindingContext);
                }
            }
        }

        protected void UnapplyBindings()
        {
            foreach (var kv in Slots)
            {
                kv.Value.Binding?.Unapply();
            }
        }

        internal void ReapplyTemplateBindings()
        {
            foreach (var kv in Slots)
            {
                if (kv.Value.Binding is TemplateBinding tb)
                {
                    tb.Apply(null);
                }
            }
        }

        public static void SetInheritedBindingContext(BindableObject bindable, object value)
        {
            var slot = bindable.GetSlot(BindingContextProperty, false);
            if (slot != null && slot.Manual)
            {
                return;
            }
            bindable._inheritedContext = value;
            if (slot?.Binding != null)
            {
                slot.Binding.Apply(value);
                return;
            }
            bindable.SetValueCore(BindingContextProperty, value, SetFlags.None);
        }

        void OnBindingContextPropertyChanged()
        {
            ApplyBindings();
            OnBindingContextChanged();
        }

        protected virtual void OnBindingContextChanged()
        {
            BindingContextChanged?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanging([CallerMemberName] string propertyName = null)
        {
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }
    }

    public static class BindableObjectExtensions
    {
        public static void SetBinding(this BindableObject self, BindableProperty targetProperty, string path, BindingMode mode = BindingMode.Default,
            IValueConverter converter = null, string stringFormat = null)
        {
            self.SetBinding(targetProperty, new Binding(path, mode, converter, null, stringFormat));
        }
    }

    static class TypeConversion
    {
        static readonly Type[] Numeric =
        {
            typeof(byte), typeof(sbyte), typeof(short), typeof(ushort), typeof(int), typeof(uint), typeof(long), typeof(ulong),
            typeof(float), typeof(double), typeof(decimal)
        };

        public static bool TryConvert(ref object value, Type target)
        {
            if (value == null)
            {
                return !target.IsValueType || Nullable.GetUnderlyingType(target) != null;
            }
            if (target == typeof(object) || target.IsInstanceOfType(value))
            {
                return true;
            }
            target = Nullable.GetUnderlyingType(target) ?? target;
            if (target.IsInstanceOfType(value))
            {
                return true;
            }
            var type = value.GetType();
            var op = FindImplicit(type, type, target) ?? FindImplicit(target, type, target);
            if (op != null)
            {
                value = op.Invoke(null, new[] { value });
                return true;
            }
            try
            {
                if (target == typeof(string))
                {
                    value = Convert.ToString(value, CultureInfo.InvariantCulture);
                    return true;
                }
                if (value is string s)
                {
                    if (target.IsEnum)
                    {
                        value = Enum.Parse(target, s.Trim(), true);
                        return true;
                    }
                    var conv = target.GetCustomAttribute<TypeConverterAttribute>();
                    if (conv != null)
                    {
                        value = ((TypeConverter)Activator.CreateInstance(Type.GetType(conv.ConverterTypeName, true))).ConvertFromInvariantString(s);
                        return target.IsInstanceOfType(value);
                    }
                    if (target == typeof(bool) || Numeric.Contains(target))
                    {
                        value = Convert.ChangeType(s, target, CultureInfo.InvariantCulture);
                        return true;
                    }
                    if (target == typeof(Uri))
                    {
                        value = new Uri(s, UriKind.RelativeOrAbsolute);
                        return true;
                    }
                    return false;
                }
                if (target.IsEnum && Numeric.Contains(type))
                {
                    value = Enum.ToObject(target, value);
                    return true;
                }
                if ((Numeric.Contains(target) || target == typeof(bool)) && (Numeric.Contains(type) || type == typeof(bool) || type.IsEnum))
                {
                    value = Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        static MethodInfo FindImplicit(Type on, Type from, Type to)
        {
            return on.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(m => m.Name == "op_Implicit" && m.ReturnType == to
                && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsAssignableFrom(from));
        }

        public static bool ValueEquals(object actual, object expected)
        {
            if (Equals(actual, expected))
            {
                return true;
            }
            if (actual == null || expected == null)
            {
                return false;
            }
            var converted = expected;
            if (TryConvert(ref converted, actual.GetType()) && Equals(actual, converted))
            {
                return true;
            }
            return string.Equals(actual.ToString(), expected.ToString(), StringComparison.OrdinalIgnoreCase);
        }
    }
}
