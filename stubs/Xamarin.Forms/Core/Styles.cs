// Stand-in for Xamarin.Forms (Style, Setter, Trigger, DataTrigger, TriggerAction, Behavior): written from the app's callers;
// no rendering.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Xamarin.Forms
{
    public interface IAttachedObject
    {
        void AttachTo(BindableObject bindable);
        void DetachFrom(BindableObject bindable);
    }

    public class AttachedCollection<T> : ObservableCollection<T> where T : BindableObject, IAttachedObject
    {
        readonly BindableObject _owner;

        public AttachedCollection()
        {
        }

        internal AttachedCollection(BindableObject owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            if (_owner != null)
            {
                item.AttachTo(_owner);
            }
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            if (_owner != null)
            {
                item.DetachFrom(_owner);
            }
        }

        protected override void ClearItems()
        {
            while (Count > 0)
            {
                RemoveAt(Count - 1);
            }
        }
    }

    /// <summary>
    /// This Style has no Behaviors, CanCascade or Class members, all of which the Xamarin.Forms
    /// Style has, so behaviors cannot come from a style here.
    /// </summary>
    [ContentProperty("Setters")]
    public sealed class Style
    {
        public Style([Parameter("TargetType")] Type targetType)
        {
            TargetType = targetType ?? throw new ArgumentNullException(nameof(targetType));
        }

        public Type TargetType { get; }
        public Style BasedOn { get; set; }
        public bool ApplyToDerivedTypes { get; set; }
        public IList<Setter> Setters { get; } = new List<Setter>();
        public IList<TriggerBase> Triggers { get; } = new List<TriggerBase>();

        internal void Apply(BindableObject target)
        {
            BasedOn?.Apply(target);
            foreach (var setter in Setters)
            {
                setter.Apply(target, true);
            }
            foreach (var trigger in Triggers)
            {
                ((IAttachedObject)trigger).AttachTo(target);
            }
        }

        internal void Unapply(BindableObject target)
        {
            foreach (var trigger in Triggers)
            {
                ((IAttachedObject)trigger).DetachFrom(target);
            }
            foreach (var setter in Setters)
            {
                setter.UnApply(target, true);
            }
            BasedOn?.Unapply(target);
        }
    }

    [ContentProperty("Value")]
    public sealed class Setter
    {
        readonly ConditionalWeakTable<BindableObject, object> _originalValues = new ConditionalWeakTable<BindableObject, object>();

        public BindableProperty Property { get; set; }
        public object Value { get; set; }

        /// <summary>
        /// A null target fails with NullReferenceException at GetValue, where Xamarin.Forms throws
        /// ArgumentNullException. A plain value is also run through ConvertForProperty before
        /// SetValue, which the Xamarin.Forms Setter does not do in Apply.
        /// </summary>
        internal void Apply(BindableObject target, bool fromStyle = false)
        {
            if (Property == null)
            {
                return;
            }
            var original = target.GetValue(Property);
            _originalValues.Remove(target);
            _originalValues.Add(target, original);
            if (Value is BindingBase binding)
            {
                target.SetBinding(Property, binding.Clone(), fromStyle);
            }
            else
            {
                target.SetValue(Property, ConvertForProperty(Property, Value), fromStyle);
            }
        }

        internal void UnApply(BindableObject target, bool fromStyle = false)
        {
            if (Property == null)
            {
                return;
            }
            if (Value is BindingBase)
            {
                if (target.GetBinding(Property) != null)
                {
                    target.RemoveBinding(Property);
                }
            }
            else if (!Equals(target.GetValue(Property), ConvertForProperty(Property, Value)))
            {
                _originalValues.Remove(target);
                return;
            }
            if (fromStyle)
            {
                var slot = target.GetSlot(Property, false);
                if (slot != null && !slot.FromStyle)
                {
                    return;
                }
                target.ClearValue(Property);
            }
            else if (_originalValues.TryGetValue(target, out var original))
            {
                target.SetValue(Property, original, false);
            }
            else
            {
                target.ClearValue(Property);
            }
            _originalValues.Remove(target);
        }

        // A value given as text (or any other type) converted to the property's type, using a [TypeConverter] on the
        // property's CLR wrapper if there is one (e.g. FontSize="Medium").
        internal static object ConvertForProperty(BindableProperty property, object value)
        {
            if (value is string s && property.ReturnType != typeof(string) && property.ReturnType != typeof(object))
            {
                var clr = property.DeclaringType?.GetProperty(property.PropertyName, BindingFlags.Public | BindingFlags.Instance);
                var attribute = clr?.GetCustomAttribute<TypeConverterAttribute>();
                if (attribute != null)
                {
                    return ((TypeConverter)Activator.CreateInstance(Type.GetType(attribute.ConverterTypeName, true))).ConvertFromInvariantString(s);
                }
            }
            var converted = value;
            return TypeConversion.TryConvert(ref converted, property.ReturnType) ? converted : value;
        }
    }

    public abstract class TriggerBase : BindableObject, IAttachedObject
    {
        readonly BindableProperty _stateProperty;
        readonly List<BindableObject> _targets = new List<BindableObject>();

        /// <summary>
        /// A null targetType is accepted here, while Xamarin.Forms throws ArgumentNullException.
        /// </summary>
        internal TriggerBase(Type targetType)
        {
            TargetType = targetType;
            _stateProperty = BindableProperty.CreateAttached("State", typeof(bool), typeof(TriggerBase), false,
                propertyChanged: (b, o, n) => OnStateChanged(b, (bool)n));
        }

        public Type TargetType { get; }
        /// <summary>
        /// These are plain lists, so actions can still be added after IsSealed turns true. In
        /// Xamarin.Forms they become read-only on sealing, and adding then throws.
        /// </summary>
        public IList<TriggerAction> EnterActions { get; } = new List<TriggerAction>();
        public IList<TriggerAction> ExitActions { get; } = new List<TriggerAction>();
        public bool IsSealed { get; private set; }
        internal IList<Setter> SettersList { get; } = new List<Setter>();

        /// <summary>
        /// No null or TargetType check is made, so any object is attached. Xamarin.Forms throws
        /// ArgumentNullException for null and InvalidOperationException when the object is not an
        /// instance of TargetType.
        /// </summary>
        void IAttachedObject.AttachTo(BindableObject bindable)
        {
            IsSealed = true;
            _targets.Add(bindable);
            OnAttached(bindable);
        }

        void IAttachedObject.DetachFrom(BindableObject bindable)
        {
            _targets.Remove(bindable);
            bool active = (bool)bindable.GetValue(_stateProperty);
            Suspended++;
            OnDetached(bindable);
            Suspended--;
            if (active)
            {
                foreach (var setter in SettersList)
                {
                    setter.UnApply(bindable);
                }
            }
            Suspended++;
            bindable.ClearValue(_stateProperty);
            Suspended--;
        }

        internal int Suspended;

        internal abstract void OnAttached(BindableObject bindable);
        internal abstract void OnDetached(BindableObject bindable);

        // Re-evaluates the condition on every attached target (a property of the trigger changed after attaching).
        internal void Refresh()
        {
            foreach (var target in _targets.ToList())
            {
                Suspended++;
                OnDetached(target);
                Suspended--;
                OnAttached(target);
            }
        }

        internal void SetState(BindableObject bindable, bool state) => bindable.SetValue(_stateProperty, state);

        void OnStateChanged(BindableObject bindable, bool active)
        {
            if (Suspended > 0)
            {
                return;
            }
            if (active)
            {
                foreach (var action in EnterActions)
                {
                    action.DoInvoke(bindable);
                }
                foreach (var setter in SettersList)
                {
                    setter.Apply(bindable);
                }
            }
            else
            {
                foreach (var setter in SettersList)
                {
                    setter.UnApply(bindable);
                }
                foreach (var action in ExitActions)
                {
                    action.DoInvoke(bindable);
                }
            }
        }
    }

    // Watches a value through a binding held in a per-trigger attached property of the target.
    public abstract class BoundTriggerBase : TriggerBase
    {
        readonly BindableProperty _boundProperty;

        internal BoundTriggerBase(Type targetType) : base(targetType)
        {
            _boundProperty = BindableProperty.CreateAttached("Bound", typeof(object), typeof(BoundTriggerBase), null,
                propertyChanged: (b, o, n) =>
                {
                    if (Suspended == 0)
                    {
                        SetState(b, Matches(b, n));
                    }
                });
        }

        internal abstract BindingBase CreateBinding(BindableObject bindable);
        internal abstract bool Matches(BindableObject bindable, object value);

        internal override void OnAttached(BindableObject bindable)
        {
            var binding = CreateBinding(bindable);
            if (binding != null)
            {
                bindable.SetBinding(_boundProperty, binding);
                SetState(bindable, Matches(bindable, bindable.GetValue(_boundProperty)));
            }
        }

        internal override void OnDetached(BindableObject bindable)
        {
            bindable.RemoveBinding(_boundProperty);
            bindable.ClearValue(_boundProperty);
        }
    }

    [ContentProperty("Setters")]
    public sealed class Trigger : BoundTriggerBase
    {
        BindableProperty _property;
        object _value;

        public Trigger([Parameter("TargetType")] Type targetType) : base(targetType)
        {
        }

        public BindableProperty Property
        {
            get => _property;
            // Setting Property after the trigger is attached re-runs the condition on each target
            // through Refresh. Xamarin.Forms instead throws InvalidOperationException once the
            // trigger is sealed, and so does the Value setter.
            set
            {
                _property = value;
                Refresh();
            }
        }

        public object Value
        {
            get => _value;
            set
            {
                _value = value;
                Refresh();
            }
        }

        public IList<Setter> Setters => SettersList;

        internal override BindingBase CreateBinding(BindableObject bindable) => Property == null ? null : new Binding(Property.PropertyName, BindingMode.OneWay, source: bindable);

        internal override bool Matches(BindableObject bindable, object value) => Property != null && TypeConversion.ValueEquals(bindable.GetValue(Property), Value);
    }

    [ContentProperty("Setters")]
    public sealed class DataTrigger : BoundTriggerBase
    {
        BindingBase _binding;
        object _value;

        public DataTrigger([Parameter("TargetType")] Type targetType) : base(targetType)
        {
        }

        public BindingBase Binding
        {
            get => _binding;
            // Changing Binding after attaching re-binds every target through Refresh, where
            // Xamarin.Forms throws InvalidOperationException on a sealed trigger; Value below
            // works the same way.
            set
            {
                _binding = value;
                Refresh();
            }
        }

        public object Value
        {
            get => _value;
            set
            {
                _value = value;
                Refresh();
            }
        }

        public IList<Setter> Setters => SettersList;

        internal override BindingBase CreateBinding(BindableObject bindable)
        {
            if (Binding == null)
            {
                return null;
            }
            var binding = Binding.Clone();
            binding.Mode = BindingMode.OneWay;
            return binding;
        }

        internal override bool Matches(BindableObject bindable, object value) => TypeConversion.ValueEquals(value, Value);
    }

    public abstract class TriggerAction
    {
        internal TriggerAction(Type associatedType)
        {
            AssociatedType = associatedType ?? throw new ArgumentNullException(nameof(associatedType));
        }

        protected Type AssociatedType { get; }

        protected abstract void Invoke(object sender);

        internal void DoInvoke(object sender) => Invoke(sender);
    }

    public abstract class TriggerAction<T> : TriggerAction where T : BindableObject
    {
        protected TriggerAction() : base(typeof(T))
        {
        }

        protected override void Invoke(object sender)
        {
            Invoke((T)sender);
        }

        protected abstract void Invoke(T sender);
    }

    public abstract class Behavior : BindableObject, IAttachedObject
    {
        internal Behavior(Type associatedType)
        {
            AssociatedType = associatedType ?? throw new ArgumentNullException(nameof(associatedType));
        }

        protected Type AssociatedType { get; }

        void IAttachedObject.AttachTo(BindableObject bindable)
        {
            if (bindable == null)
            {
                throw new ArgumentNullException(nameof(bindable));
            }
            if (!AssociatedType.IsInstanceOfType(bindable))
            {
                throw new InvalidOperationException("bindable not an instance of AssociatedType");
            }
            OnAttachedTo(bindable);
        }

        void IAttachedObject.DetachFrom(BindableObject bindable)
        {
            OnDetachingFrom(bindable);
        }

        protected virtual void OnAttachedTo(BindableObject bindable)
        {
        }

        protected virtual void OnDetachingFrom(BindableObject bindable)
        {
        }
    }

    public abstract class Behavior<T> : Behavior where T : BindableObject
    {
        protected Behavior() : base(typeof(T))
        {
        }

        protected override void OnAttachedTo(BindableObject bindable)
        {
            base.OnAttachedTo(bindable);
            OnAttachedTo((T)bindable);
        }

        protected virtual void OnAttachedTo(T bindable)
        {
        }

        protected override void OnDetachingFrom(BindableObject bindable)
        {
            OnDetachingFrom((T)bindable);
            base.OnDetachingFrom(bindable);
        }

        protected virtual void OnDetachingFrom(T bindable)
        {
        }
    }
}
