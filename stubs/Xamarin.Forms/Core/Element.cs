// Stand-in for Xamarin.Forms (Element, NavigableElement, VisualElement, View, ResourceDictionary, attributes): written
// from the app's callers; no rendering, no layout.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class ParameterAttribute : Attribute
    {
        public ParameterAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public interface IResourcesProvider
    {
        bool IsResourcesCreated { get; }
        ResourceDictionary Resources { get; set; }
    }

    public class FocusEventArgs : EventArgs
    {
        public FocusEventArgs(VisualElement visualElement, bool isFocused)
        {
            VisualElement = visualElement;
            IsFocused = isFocused;
        }

        public bool IsFocused { get; }
        public VisualElement VisualElement { get; }
    }

    // An ObservableCollection that tells its owner about every item added or removed (also on Clear).
    public class ElementCollection<T> : ObservableCollection<T>
    {
        readonly Action<T> _added;
        readonly Action<T> _removed;

        internal ElementCollection(Action<T> added, Action<T> removed)
        {
            _added = added;
            _removed = removed;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            _added?.Invoke(item);
        }

        protected override void RemoveItem(int index)
        {
            var item = this[index];
            base.RemoveItem(index);
            _removed?.Invoke(item);
        }

        protected override void SetItem(int index, T item)
        {
            var old = this[index];
            base.SetItem(index, item);
            _removed?.Invoke(old);
            _added?.Invoke(item);
        }

        protected override void ClearItems()
        {
            while (Count > 0)
            {
                RemoveAt(Count - 1);
            }
        }
    }

    public class Element : BindableObject
    {
        Element _parent;
        internal readonly List<Element> Logical = new List<Element>();
        internal readonly List<BindableObject> Inheritors = new List<BindableObject>();

        public Guid Id { get; } = Guid.NewGuid();
        public string AutomationId { get; set; }
        public string StyleId { get; set; }

        public string ClassId { get; set; }

        public Element Parent
        {
            get => _parent;
            set
            {
                if (_parent == value)
                {
                    return;
                }
                _parent = value;
                SetInheritedBindingContext(this, value?.BindingContext);
                OnTreeChanged();
                OnParentSet();
                OnPropertyChanged(nameof(Parent));
            }
        }

        public Element RealParent => _parent;

        // The control whose ControlTemplate produced this element (set on the template's root).
        internal Element TemplateOwner { get; set; }

        internal IEnumerable<Element> LogicalChildren => Logical;

        internal void AddLogical(Element child, int index = -1)
        {
            if (child == null)
            {
                return;
            }
            if (index < 0 || index > Logical.Count)
            {
                Logical.Add(child);
            }
            else
            {
                Logical.Insert(index, child);
            }
            child.Parent = this;
        }

        internal void RemoveLogical(Element child)
        {
            if (child == null || !Logical.Remove(child))
            {
                return;
            }
            if (child.Parent == this)
            {
                child.Parent = null;
            }
        }

        internal void AddInheritor(BindableObject child)
        {
            if (child == null)
            {
                return;
            }
            Inheritors.Add(child);
            if (child is Element e)
            {
                e.Parent = this;
            }
            else
            {
                SetInheritedBindingContext(child, BindingContext);
            }
        }

        internal void RemoveInheritor(BindableObject child)
        {
            if (child == null || !Inheritors.Remove(child))
            {
                return;
            }
            if (child is Element e && e.Parent == this)
            {
                e.Parent = null;
            }
        }

        protected virtual void OnParentSet()
        {
        }

        protected override void OnBindingContextChanged()
        {
            var context = BindingContext;
            foreach (var child in Logical.ToList())
            {
                SetInheritedBindingContext(child, context);
            }
            foreach (var child in Inheritors.ToList())
            {
                SetInheritedBindingContext(child, context);
            }
            base.OnBindingContextChanged();
        }

        // Called on this element and its descendants when the chain of parents above them changed: dynamic resources,
        // implicit styles and template bindings are looked up again.
        internal virtual void OnTreeChanged()
        {
            if (HasTreeDependents)
            {
                foreach (var kv in Slots)
                {
                    if (kv.Value.DynamicKey != null && TryFindResource(kv.Value.DynamicKey, out var value))
                    {
                        SetDynamicValue(kv.Key, value);
                    }
                }
                ReapplyTemplateBindings();
            }
            foreach (var child in Logical.ToList())
            {
                child.OnTreeChanged();
            }
            foreach (var child in Inheritors.OfType<Element>().ToList())
            {
                child.OnTreeChanged();
            }
        }

        void SetDynamicValue(BindableProperty property, object value)
        {
            var key = GetSlot(property, true).DynamicKey;
            SetValueCore(property, value, SetFlags.Manual);
            GetSlot(property, true).DynamicKey = key;
        }

        public void SetDynamicResource(BindableProperty property, string key)
        {
            var slot = GetSlot(property, true);
            if (slot.Binding != null)
            {
                RemoveBinding(property);
            }
            slot.DynamicKey = key;
            HasTreeDependents = true;
            if (TryFindResource(key, out var value))
            {
                SetDynamicValue(property, value);
            }
        }

        public void RemoveDynamicResource(BindableProperty property)
        {
            var slot = GetSlot(property, false);
            if (slot != null)
            {
                slot.DynamicKey = null;
            }
        }

        // Resources of this element and its parents, then of the application.
        internal bool TryFindResource(string key, out object value)
        {
            bool appSeen = false;
            for (var e = this; e != null; e = e.Parent)
            {
                appSeen |= e is Application;
                if (e is IResourcesProvider provider && provider.IsResourcesCreated && provider.Resources.TryGetValue(key, out value))
                {
                    return true;
                }
            }
            value = null;
            return !appSeen && Application.Current != null && Application.Current.IsResourcesCreated && Application.Current.Resources.TryGetValue(key, out value);
        }

        public object FindByName(string name)
        {
            for (Element e = this; e != null; e = e.Parent)
            {
                var scope = NameScope.GetNameScope(e);
                if (scope != null)
                {
                    return scope.FindByName(name);
                }
            }
            // When there is no name scope on this element or above it, this returns null.
            // Xamarin.Forms throws InvalidOperationException in that case.
            return null;
        }

        internal Page ParentPage()
        {
            for (var e = Parent; e != null; e = e.Parent)
            {
                if (e is Page p)
                {
                    return p;
                }
            }
            return null;
        }
    }

    public static class NameScopeExtensions
    {
        public static T FindByName<T>(this Element element, string name)
        {
            return element.FindByName(name) is T t ? t : default(T);
        }
    }

    public class NavigableElement : Element
    {
        public static readonly BindableProperty StyleProperty = BindableProperty.Create(nameof(Style), typeof(Style), typeof(NavigableElement), null,
            propertyChanged: (b, o, n) => ((NavigableElement)b).OnStyleChanged((Style)o, (Style)n));

        INavigation _navigation;
        Style _implicitStyle;

        public INavigation Navigation => _navigation ?? (_navigation = new NavigationImpl(this));

        public Style Style
        {
            get => (Style)GetValue(StyleProperty);
            set => SetValue(StyleProperty, value);
        }

        /// <summary>
        /// This is a plain list here, so the style classes named in it are never applied.
        /// Xamarin.Forms applies the matching class styles from resources when this is set.
        /// </summary>
        public IList<string> StyleClass { get; set; }

        void OnStyleChanged(Style oldStyle, Style newStyle)
        {
            oldStyle?.Unapply(this);
            if (_implicitStyle != null)
            {
                _implicitStyle.Unapply(this);
                _implicitStyle = null;
            }
            if (newStyle != null)
            {
                newStyle.Apply(this);
            }
            else
            {
                ApplyImplicitStyle();
            }
        }

        // Implicit styles (keyed by the full name of the target type) apply when no Style is set.
        void ApplyImplicitStyle()
        {
            if (Style != null || (ResourceDictionary.ImplicitStyles == 0 && _implicitStyle == null))
            {
                return;
            }
            Style found = null;
            for (var t = GetType(); t != null && t != typeof(NavigableElement) && found == null; t = t.BaseType)
            {
                if (TryFindResource(t.FullName, out var value) && value is Style s && (t == GetType() || s.ApplyToDerivedTypes))
                {
                    found = s;
                }
            }
            if (found == _implicitStyle)
            {
                return;
            }
            _implicitStyle?.Unapply(this);
            _implicitStyle = found;
            found?.Apply(this);
        }

        internal override void OnTreeChanged()
        {
            ApplyImplicitStyle();
            base.OnTreeChanged();
        }
    }

    public class VisualElement : NavigableElement, IResourcesProvider
    {
        public static readonly BindableProperty InputTransparentProperty = BindableProperty.Create(nameof(InputTransparent), typeof(bool), typeof(VisualElement), false);
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(VisualElement), true);
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(VisualElement), true);
        public static readonly BindableProperty OpacityProperty = BindableProperty.Create(nameof(Opacity), typeof(double), typeof(VisualElement), 1d,
            coerceValue: (b, v) => Math.Min(1, Math.Max(0, (double)v)));
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(VisualElement), Color.Default);
        public static readonly BindableProperty HeightRequestProperty = BindableProperty.Create(nameof(HeightRequest), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty WidthRequestProperty = BindableProperty.Create(nameof(WidthRequest), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty MinimumHeightRequestProperty = BindableProperty.Create(nameof(MinimumHeightRequest), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty TranslationXProperty = BindableProperty.Create(nameof(TranslationX), typeof(double), typeof(VisualElement), 0d);
        public static readonly BindableProperty TranslationYProperty = BindableProperty.Create(nameof(TranslationY), typeof(double), typeof(VisualElement), 0d);
        public static readonly BindableProperty ScaleProperty = BindableProperty.Create(nameof(Scale), typeof(double), typeof(VisualElement), 1d);
        public static readonly BindableProperty RotationProperty = BindableProperty.Create(nameof(Rotation), typeof(double), typeof(VisualElement), 0d);
        static readonly BindablePropertyKey IsFocusedPropertyKey = BindableProperty.CreateReadOnly(nameof(IsFocused), typeof(bool), typeof(VisualElement), false);
        public static readonly BindableProperty IsFocusedProperty = IsFocusedPropertyKey.BindableProperty;
        static readonly BindablePropertyKey XPropertyKey = BindableProperty.CreateReadOnly(nameof(X), typeof(double), typeof(VisualElement), 0d);
        public static readonly BindableProperty XProperty = XPropertyKey.BindableProperty;
        static readonly BindablePropertyKey YPropertyKey = BindableProperty.CreateReadOnly(nameof(Y), typeof(double), typeof(VisualElement), 0d);
        public static readonly BindableProperty YProperty = YPropertyKey.BindableProperty;
        static readonly BindablePropertyKey WidthPropertyKey = BindableProperty.CreateReadOnly(nameof(Width), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty WidthProperty = WidthPropertyKey.BindableProperty;
        static readonly BindablePropertyKey HeightPropertyKey = BindableProperty.CreateReadOnly(nameof(Height), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty HeightProperty = HeightPropertyKey.BindableProperty;

        ResourceDictionary _resources;
        AttachedCollection<Behavior> _behaviors;
        AttachedCollection<TriggerBase> _triggers;

        public event EventHandler<FocusEventArgs> Focused;
        public event EventHandler<FocusEventArgs> Unfocused;
        public event EventHandler SizeChanged;

        public bool InputTransparent { get => (bool)GetValue(InputTransparentProperty); set => SetValue(InputTransparentProperty, value); }
        public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty); set => SetValue(IsEnabledProperty, value); }
        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }
        public double Opacity { get => (double)GetValue(OpacityProperty); set => SetValue(OpacityProperty, value); }
        public Color BackgroundColor { get => (Color)GetValue(BackgroundColorProperty); set => SetValue(BackgroundColorProperty, value); }
        public double HeightRequest { get => (double)GetValue(HeightRequestProperty); set => SetValue(HeightRequestProperty, value); }
        public double WidthRequest { get => (double)GetValue(WidthRequestProperty); set => SetValue(WidthRequestProperty, value); }
        public double MinimumHeightRequest { get => (double)GetValue(MinimumHeightRequestProperty); set => SetValue(MinimumHeightRequestProperty, value); }
        public double TranslationX { get => (double)GetValue(TranslationXProperty); set => SetValue(TranslationXProperty, value); }
        public double TranslationY { get => (double)GetValue(TranslationYProperty); set => SetValue(TranslationYProperty, value); }
        public double Scale { get => (double)GetValue(ScaleProperty); set => SetValue(ScaleProperty, value); }
        public double Rotation { get => (double)GetValue(RotationProperty); set => SetValue(RotationProperty, value); }
        public bool IsFocused => (bool)GetValue(IsFocusedProperty);
        public double X => (double)GetValue(XProperty);
        public double Y => (double)GetValue(YProperty);
        public double Width => (double)GetValue(WidthProperty);
        public double Height => (double)GetValue(HeightProperty);
        public Rectangle Bounds => new Rectangle(X, Y, Width, Height);

        public IList<Behavior> Behaviors => _behaviors ?? (_behaviors = new AttachedCollection<Behavior>(this));
        public IList<TriggerBase> Triggers => _triggers ?? (_triggers = new AttachedCollection<TriggerBase>(this));

        public bool IsResourcesCreated => _resources != null;

        public ResourceDictionary Resources
        {
            get => _resources ?? (_resources = new ResourceDictionary());
            set
            {
                _resources = value;
                OnTreeChanged();
            }
        }

        // Set when a command bound to this element changes whether it can execute (Button, MenuItem ...); a binding on
        // IsEnabled stays and sets it again when its source changes, as in Xamarin.Forms 3.x: the last one set wins.
        internal bool IsEnabledCore
        {
            set => SetValueCore(IsEnabledProperty, value, SetFlags.None);
        }

        public bool Focus()
        {
            if (IsFocused)
            {
                return true;
            }
            if (!IsEnabled || !IsVisible)
            {
                return false;
            }
            // Focus is handled without a platform here: the element that had focus loses it and
            // this one gains it at once. Xamarin.Forms asks the platform renderer and returns its
            // answer, so with no renderer it returns false.
            StandIn.Platform.FocusedElement?.Unfocus();
            StandIn.Platform.FocusedElement = this;
            SetValue(IsFocusedPropertyKey, true);
            Focused?.Invoke(this, new FocusEventArgs(this, true));
            return true;
        }

        public void Unfocus()
        {
            if (!IsFocused)
            {
                return;
            }
            if (StandIn.Platform.FocusedElement == this)
            {
                StandIn.Platform.FocusedElement = null;
            }
            SetValue(IsFocusedPropertyKey, false);
            Unfocused?.Invoke(this, new FocusEventArgs(this, false));
        }

        public void Layout(Rectangle bounds)
        {
            // Negative widths or heights are accepted as given. Xamarin.Forms throws
            // ArgumentException for them.
            bool sizeChanged = bounds.Width != Width || bounds.Height != Height;
            SetValue(XPropertyKey, bounds.X);
            SetValue(YPropertyKey, bounds.Y);
            SetValue(WidthPropertyKey, bounds.Width);
            SetValue(HeightPropertyKey, bounds.Height);
            if (sizeChanged)
            {
                SizeAllocated(bounds.Width, bounds.Height);
            }
        }

        protected void SizeAllocated(double width, double height)
        {
            OnSizeAllocated(width, height);
        }

        protected virtual void OnSizeAllocated(double width, double height)
        {
            // SizeChanged is raised from this base method here, so an override that does not call
            // base stops the event. Xamarin.Forms raises SizeChanged after SizeAllocated whatever
            // the override does.
            SizeChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class View : VisualElement, IElementConfiguration<View>
    {
        public static readonly BindableProperty HorizontalOptionsProperty = BindableProperty.Create(nameof(HorizontalOptions), typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);
        public static readonly BindableProperty VerticalOptionsProperty = BindableProperty.Create(nameof(VerticalOptions), typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);
        public static readonly BindableProperty MarginProperty = BindableProperty.Create(nameof(Margin), typeof(Thickness), typeof(View), default(Thickness));

        IList<IGestureRecognizer> _gestureRecognizers;
        PlatformConfigurationRegistry<View> _platformConfiguration;

        public LayoutOptions HorizontalOptions { get => (LayoutOptions)GetValue(HorizontalOptionsProperty); set => SetValue(HorizontalOptionsProperty, value); }
        public LayoutOptions VerticalOptions { get => (LayoutOptions)GetValue(VerticalOptionsProperty); set => SetValue(VerticalOptionsProperty, value); }
        public Thickness Margin { get => (Thickness)GetValue(MarginProperty); set => SetValue(MarginProperty, value); }

        public IList<IGestureRecognizer> GestureRecognizers => _gestureRecognizers
            ?? (_gestureRecognizers = new ElementCollection<IGestureRecognizer>(g => AddInheritor(g as BindableObject), g => RemoveInheritor(g as BindableObject)));

        public IPlatformElementConfiguration<T, View> On<T>() where T : IConfigPlatform
        {
            return (_platformConfiguration ?? (_platformConfiguration = new PlatformConfigurationRegistry<View>(this))).On<T>();
        }
    }

    public class GestureElement : Element
    {
        IList<IGestureRecognizer> _gestureRecognizers;

        public IList<IGestureRecognizer> GestureRecognizers => _gestureRecognizers
            ?? (_gestureRecognizers = new ElementCollection<IGestureRecognizer>(g => AddInheritor(g as BindableObject), g => RemoveInheritor(g as BindableObject)));
    }

    public class ResourceDictionary : IDictionary<string, object>
    {
        readonly Dictionary<string, object> _inner = new Dictionary<string, object>();
        readonly ObservableCollection<ResourceDictionary> _merged = new ObservableCollection<ResourceDictionary>();

        public ICollection<ResourceDictionary> MergedDictionaries => _merged;

        /// <summary>
        /// This is a plain value here: setting it loads nothing into the dictionary. In
        /// Xamarin.Forms, a Source set from XAML loads the dictionary it names.
        /// </summary>
        public Uri Source { get; set; }

        public object this[string index]
        {
            get
            {
                if (TryGetValue(index, out var value))
                {
                    return value;
                }
                throw new KeyNotFoundException($"The resource '{index}' is not present in the dictionary.");
            }
            // No change notice goes out here or from Add. An element holding a dynamic resource
            // with this key sees the new value only when its OnTreeChanged runs again, such as on
            // a new parent or a new Resources. Xamarin.Forms updates such elements at once.
            set
            {
                CountStyle(index, value);
                _inner[index] = value;
            }
        }

        public int Count => _inner.Count;
        public ICollection<string> Keys => _inner.Keys;
        public ICollection<object> Values => _inner.Values;
        bool ICollection<KeyValuePair<string, object>>.IsReadOnly => false;

        public void Add(string key, object value)
        {
            if (_inner.ContainsKey(key))
            {
                throw new ArgumentException($"A resource with the key '{key}' is already present in the ResourceDictionary.");
            }
            CountStyle(key, value);
            _inner.Add(key, value);
        }

        public void Add(Style implicitStyle)
        {
            this[implicitStyle.TargetType.FullName] = implicitStyle;
        }

        // How many implicit styles were ever added anywhere (none: no implicit style lookups at all).
        internal static int ImplicitStyles;

        static void CountStyle(string key, object value)
        {
            if (value is Style style && key == style.TargetType.FullName)
            {
                ImplicitStyles++;
            }
        }

        public void Add(ResourceDictionary mergedResourceDictionary)
        {
            _merged.Add(mergedResourceDictionary);
        }

        public bool TryGetValue(string key, out object value)
        {
            if (key != null && _inner.TryGetValue(key, out value))
            {
                return true;
            }
            for (int i = _merged.Count - 1; i >= 0; i--)
            {
                if (_merged[i].TryGetValue(key, out value))
                {
                    return true;
                }
            }
            value = null;
            return false;
        }

        public bool ContainsKey(string key) => _inner.ContainsKey(key);
        public bool Remove(string key) => _inner.Remove(key);
        public void Clear() => _inner.Clear();
        void ICollection<KeyValuePair<string, object>>.Add(KeyValuePair<string, object> item) => Add(item.Key, item.Value);
        bool ICollection<KeyValuePair<string, object>>.Contains(KeyValuePair<string, object> item) => ((ICollection<KeyValuePair<string, object>>)_inner).Contains(item);
        void ICollection<KeyValuePair<string, object>>.CopyTo(KeyValuePair<string, object>[] array, int arrayIndex) => ((ICollection<KeyValuePair<string, object>>)_inner).CopyTo(array, arrayIndex);
        bool ICollection<KeyValuePair<string, object>>.Remove(KeyValuePair<string, object> item) => ((ICollection<KeyValuePair<string, object>>)_inner).Remove(item);
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _inner.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
