// Stand-in for Xamarin.Forms (Layout, StackLayout, Grid, AbsoluteLayout, ContentView, Frame, ScrollView, templates):
// written from the app's callers; children are kept in order, nothing is measured or drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public abstract class Layout : View
    {
        public static readonly BindableProperty PaddingProperty = BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(Layout), default(Thickness));

        public event EventHandler LayoutChanged;

        public Thickness Padding { get => (Thickness)GetValue(PaddingProperty); set => SetValue(PaddingProperty, value); }

        public IReadOnlyList<Element> Children => Logical.AsReadOnly();

        /// <summary>
        /// In this stub, ForceLayout only raises LayoutChanged; Xamarin.Forms lays out the children
        /// again at the current size before that event is raised.
        /// </summary>
        public void ForceLayout()
        {
            LayoutChanged?.Invoke(this, EventArgs.Empty);
        }

        public void RaiseChild(View view)
        {
            Reorder(view, true);
        }

        public void LowerChild(View view)
        {
            Reorder(view, false);
        }

        internal virtual void Reorder(View view, bool toEnd)
        {
            if (!Logical.Remove(view))
            {
                return;
            }
            if (toEnd)
            {
                Logical.Add(view);
            }
            else
            {
                Logical.Insert(0, view);
            }
        }

        /// <summary>
        /// This stub gives LayoutChildren an empty body, so no layout ever positions a child. In
        /// Xamarin.Forms, Layout declares it abstract and each layout overrides it to arrange its
        /// children.
        /// </summary>
        protected virtual void LayoutChildren(double x, double y, double width, double height)
        {
        }

        protected void UpdateChildrenLayout()
        {
            LayoutChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            LayoutChildren(Padding.Left, Padding.Top, width - Padding.HorizontalThickness, height - Padding.VerticalThickness);
        }
    }

    [ContentProperty("Children")]
    public abstract class Layout<T> : Layout where T : View
    {
        readonly ElementCollection<T> _children;

        protected Layout()
        {
            _children = CreateChildren();
        }

        internal virtual ElementCollection<T> CreateChildren() => new LayoutChildren<T>(this);

        public new IList<T> Children => _children;

        internal void LayoutChildAdded(T view)
        {
            AddLogical(view, _children.IndexOf(view));
            OnAdded(view);
        }

        internal void LayoutChildRemoved(T view)
        {
            RemoveLogical(view);
            OnRemoved(view);
        }

        internal override void Reorder(View view, bool toEnd)
        {
            if (view is T t && _children.Contains(t))
            {
                ((LayoutChildren<T>)_children).MoveTo(t, toEnd ? _children.Count - 1 : 0);
            }
            base.Reorder(view, toEnd);
        }

        protected virtual void OnAdded(T view)
        {
        }

        protected virtual void OnRemoved(T view)
        {
        }
    }

    class LayoutChildren<T> : ElementCollection<T> where T : View
    {
        public LayoutChildren(Layout<T> owner) : base(owner.LayoutChildAdded, owner.LayoutChildRemoved)
        {
        }

        internal void MoveTo(T item, int index) => base.MoveItem(IndexOf(item), index);
    }

    /// <summary>
    /// This stub only stores Orientation and Spacing, and nothing reads them to stack the children.
    /// Xamarin.Forms uses both when it arranges the children.
    /// </summary>
    public class StackLayout : Layout<View>
    {
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation), typeof(StackOrientation), typeof(StackLayout), StackOrientation.Vertical);
        public static readonly BindableProperty SpacingProperty = BindableProperty.Create(nameof(Spacing), typeof(double), typeof(StackLayout), 6d);

        public StackOrientation Orientation { get => (StackOrientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }
        public double Spacing { get => (double)GetValue(SpacingProperty); set => SetValue(SpacingProperty, value); }
    }

    public interface IDefinition
    {
        event EventHandler SizeChanged;
    }

    public sealed class RowDefinition : BindableObject, IDefinition
    {
        public static readonly BindableProperty HeightProperty = BindableProperty.Create(nameof(Height), typeof(GridLength), typeof(RowDefinition), GridLength.Star,
            propertyChanged: (b, o, n) => ((RowDefinition)b).SizeChanged?.Invoke(b, EventArgs.Empty));

        public event EventHandler SizeChanged;

        public GridLength Height { get => (GridLength)GetValue(HeightProperty); set => SetValue(HeightProperty, value); }
    }

    public sealed class ColumnDefinition : BindableObject, IDefinition
    {
        public static readonly BindableProperty WidthProperty = BindableProperty.Create(nameof(Width), typeof(GridLength), typeof(ColumnDefinition), GridLength.Star,
            propertyChanged: (b, o, n) => ((ColumnDefinition)b).SizeChanged?.Invoke(b, EventArgs.Empty));

        public event EventHandler SizeChanged;

        public GridLength Width { get => (GridLength)GetValue(WidthProperty); set => SetValue(WidthProperty, value); }
    }

    public class DefinitionCollection<T> : IList<T>, ICollection<T> where T : IDefinition
    {
        readonly List<T> _internal = new List<T>();

        internal DefinitionCollection()
        {
        }

        public event EventHandler ItemSizeChanged;

        public T this[int index]
        {
            get => _internal[index];
            set => _internal[index] = value;
        }

        public int Count => _internal.Count;
        public bool IsReadOnly => false;

        public void Add(T item)
        {
            _internal.Add(item);
            item.SizeChanged += OnItemSizeChanged;
            ItemSizeChanged?.Invoke(this, EventArgs.Empty);
        }

        public void Insert(int index, T item)
        {
            _internal.Insert(index, item);
            item.SizeChanged += OnItemSizeChanged;
        }

        public bool Remove(T item)
        {
            item.SizeChanged -= OnItemSizeChanged;
            return _internal.Remove(item);
        }

        public void RemoveAt(int index) => Remove(_internal[index]);
        public void Clear() => _internal.ToList().ForEach(i => Remove(i));
        public bool Contains(T item) => _internal.Contains(item);
        public int IndexOf(T item) => _internal.IndexOf(item);
        public void CopyTo(T[] array, int arrayIndex) => _internal.CopyTo(array, arrayIndex);
        public IEnumerator<T> GetEnumerator() => _internal.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        void OnItemSizeChanged(object sender, EventArgs e) => ItemSizeChanged?.Invoke(this, EventArgs.Empty);
    }

    public sealed class RowDefinitionCollection : DefinitionCollection<RowDefinition>
    {
    }

    public sealed class ColumnDefinitionCollection : DefinitionCollection<ColumnDefinition>
    {
    }

    public class Grid : Layout<View>
    {
        public static readonly BindableProperty RowProperty = BindableProperty.CreateAttached("Row", typeof(int), typeof(Grid), 0,
            validateValue: (b, v) => (int)v >= 0);
        public static readonly BindableProperty RowSpanProperty = BindableProperty.CreateAttached("RowSpan", typeof(int), typeof(Grid), 1,
            validateValue: (b, v) => (int)v >= 1);
        public static readonly BindableProperty ColumnProperty = BindableProperty.CreateAttached("Column", typeof(int), typeof(Grid), 0,
            validateValue: (b, v) => (int)v >= 0);
        public static readonly BindableProperty ColumnSpanProperty = BindableProperty.CreateAttached("ColumnSpan", typeof(int), typeof(Grid), 1,
            validateValue: (b, v) => (int)v >= 1);
        public static readonly BindableProperty RowSpacingProperty = BindableProperty.Create(nameof(RowSpacing), typeof(double), typeof(Grid), 6d);
        public static readonly BindableProperty ColumnSpacingProperty = BindableProperty.Create(nameof(ColumnSpacing), typeof(double), typeof(Grid), 6d);
        public static readonly BindableProperty ColumnDefinitionsProperty = BindableProperty.Create(nameof(ColumnDefinitions), typeof(ColumnDefinitionCollection),
            typeof(Grid), null, defaultValueCreator: b => new ColumnDefinitionCollection(),
            propertyChanged: (b, o, n) => ((Grid)b).OnDefinitionsChanged());
        public static readonly BindableProperty RowDefinitionsProperty = BindableProperty.Create(nameof(RowDefinitions), typeof(RowDefinitionCollection),
            typeof(Grid), null, defaultValueCreator: b => new RowDefinitionCollection(),
            propertyChanged: (b, o, n) => ((Grid)b).OnDefinitionsChanged());

        public interface IGridList<T> : IList<T> where T : View
        {
            void Add(View view, int left, int top);
            void Add(View view, int left, int right, int top, int bottom);
            void AddHorizontal(IEnumerable<View> views);
            void AddHorizontal(View view);
            void AddVertical(IEnumerable<View> views);
            void AddVertical(View view);
        }

        sealed class GridChildren : LayoutChildren<View>, IGridList<View>
        {
            readonly Grid _grid;

            public GridChildren(Grid grid) : base(grid)
            {
                _grid = grid;
            }

            public void Add(View view, int left, int top)
            {
                SetRow(view, top);
                SetColumn(view, left);
                Add(view);
            }

            /// <summary>
            /// This stub clamps each span to at least one. Xamarin.Forms throws
            /// ArgumentOutOfRangeException when right is not greater than left or bottom is not
            /// greater than top.
            /// </summary>
            public void Add(View view, int left, int right, int top, int bottom)
            {
                SetRow(view, top);
                SetRowSpan(view, Math.Max(1, bottom - top));
                SetColumn(view, left);
                SetColumnSpan(view, Math.Max(1, right - left));
                Add(view);
            }

            public void AddHorizontal(IEnumerable<View> views)
            {
                foreach (var view in views.ToList())
                {
                    AddHorizontal(view);
                }
            }

            public void AddHorizontal(View view)
            {
                int column = this.Select(v => GetColumn(v) + GetColumnSpan(v)).DefaultIfEmpty(0).Max();
                Add(view, column, 0);
            }

            public void AddVertical(IEnumerable<View> views)
            {
                foreach (var view in views.ToList())
                {
                    AddVertical(view);
                }
            }

            public void AddVertical(View view)
            {
                int row = this.Select(v => GetRow(v) + GetRowSpan(v)).DefaultIfEmpty(0).Max();
                Add(view, 0, row);
            }
        }

        internal override ElementCollection<View> CreateChildren() => new GridChildren(this);

        public new IGridList<View> Children => (IGridList<View>)base.Children;

        public double RowSpacing { get => (double)GetValue(RowSpacingProperty); set => SetValue(RowSpacingProperty, value); }
        public double ColumnSpacing { get => (double)GetValue(ColumnSpacingProperty); set => SetValue(ColumnSpacingProperty, value); }
        public ColumnDefinitionCollection ColumnDefinitions { get => (ColumnDefinitionCollection)GetValue(ColumnDefinitionsProperty); set => SetValue(ColumnDefinitionsProperty, value); }
        public RowDefinitionCollection RowDefinitions { get => (RowDefinitionCollection)GetValue(RowDefinitionsProperty); set => SetValue(RowDefinitionsProperty, value); }

        public static int GetRow(BindableObject bindable) => (int)bindable.GetValue(RowProperty);
        public static void SetRow(BindableObject bindable, int value) => bindable.SetValue(RowProperty, value);
        public static int GetRowSpan(BindableObject bindable) => (int)bindable.GetValue(RowSpanProperty);
        public static void SetRowSpan(BindableObject bindable, int value) => bindable.SetValue(RowSpanProperty, value);
        public static int GetColumn(BindableObject bindable) => (int)bindable.GetValue(ColumnProperty);
        public static void SetColumn(BindableObject bindable, int value) => bindable.SetValue(ColumnProperty, value);
        public static int GetColumnSpan(BindableObject bindable) => (int)bindable.GetValue(ColumnSpanProperty);
        public static void SetColumnSpan(BindableObject bindable, int value) => bindable.SetValue(ColumnSpanProperty, value);

        void OnDefinitionsChanged()
        {
            var context = BindingContext;
            foreach (var definition in RowDefinitions.Cast<BindableObject>().Concat(ColumnDefinitions))
            {
                SetInheritedBindingContext(definition, context);
            }
        }

        protected override void OnBindingContextChanged()
        {
            OnDefinitionsChanged();
            base.OnBindingContextChanged();
        }
    }

    public class AbsoluteLayout : Layout<View>
    {
        public const double AutoSize = -1;

        public static readonly BindableProperty LayoutFlagsProperty = BindableProperty.CreateAttached("LayoutFlags", typeof(AbsoluteLayoutFlags), typeof(AbsoluteLayout),
            AbsoluteLayoutFlags.None);
        public static readonly BindableProperty LayoutBoundsProperty = BindableProperty.CreateAttached("LayoutBounds", typeof(Rectangle), typeof(AbsoluteLayout),
            new Rectangle(0, 0, AutoSize, AutoSize));

        public interface IAbsoluteList<T> : IList<T> where T : View
        {
            void Add(View view, Rectangle bounds, AbsoluteLayoutFlags flags = AbsoluteLayoutFlags.None);
        }

        sealed class AbsoluteChildren : LayoutChildren<View>, IAbsoluteList<View>
        {
            public AbsoluteChildren(AbsoluteLayout layout) : base(layout)
            {
            }

            public void Add(View view, Rectangle bounds, AbsoluteLayoutFlags flags = AbsoluteLayoutFlags.None)
            {
                SetLayoutBounds(view, bounds);
                SetLayoutFlags(view, flags);
                Add(view);
            }
        }

        internal override ElementCollection<View> CreateChildren() => new AbsoluteChildren(this);

        public new IAbsoluteList<View> Children => (IAbsoluteList<View>)base.Children;

        public static AbsoluteLayoutFlags GetLayoutFlags(BindableObject bindable) => (AbsoluteLayoutFlags)bindable.GetValue(LayoutFlagsProperty);
        public static void SetLayoutFlags(BindableObject bindable, AbsoluteLayoutFlags flags) => bindable.SetValue(LayoutFlagsProperty, flags);

        public static Rectangle GetLayoutBounds(BindableObject bindable) => (Rectangle)bindable.GetValue(LayoutBoundsProperty);
        public static void SetLayoutBounds(BindableObject bindable, Rectangle bounds) => bindable.SetValue(LayoutBoundsProperty, bounds);
    }

    // ContentView/TemplatedPage: the content is the logical child, or, with a ControlTemplate, the template's root (whose
    // ContentPresenter then shows the content).
    static class Templating
    {
        internal static void ContentChanged(Element owner, ControlTemplate template, View oldContent, View newContent)
        {
            if (template != null)
            {
                return;
            }
            owner.RemoveLogical(oldContent);
            owner.AddLogical(newContent);
        }

        internal static void TemplateChanged(Element owner, ControlTemplate template, View content)
        {
            foreach (var child in owner.Logical.ToList())
            {
                owner.RemoveLogical(child);
            }
            if (template == null)
            {
                owner.AddLogical(content);
                return;
            }
            if (content?.Parent != null)
            {
                (content.Parent as ContentPresenter)?.ClearContent();
            }
            if (template.CreateContent() is Element root)
            {
                root.TemplateOwner = owner;
                owner.AddLogical(root);
            }
        }

        internal static object GetTemplateChild(Element owner, string name)
        {
            return owner.Logical.FirstOrDefault(c => c.TemplateOwner == owner)?.FindByName(name);
        }
    }

    public class TemplatedView : Layout
    {
        public static readonly BindableProperty ControlTemplateProperty = BindableProperty.Create(nameof(ControlTemplate), typeof(ControlTemplate), typeof(TemplatedView), null,
            propertyChanged: (b, o, n) => ((TemplatedView)b).OnControlTemplateChanged());

        public ControlTemplate ControlTemplate { get => (ControlTemplate)GetValue(ControlTemplateProperty); set => SetValue(ControlTemplateProperty, value); }

        internal virtual View TemplatedContent => null;

        void OnControlTemplateChanged()
        {
            Templating.TemplateChanged(this, ControlTemplate, TemplatedContent);
            OnApplyTemplate();
        }

        protected virtual void OnApplyTemplate()
        {
        }

        protected object GetTemplateChild(string name) => Templating.GetTemplateChild(this, name);
    }

    [ContentProperty("Content")]
    public class ContentView : TemplatedView
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentView), null,
            propertyChanged: (b, o, n) => Templating.ContentChanged((ContentView)b, ((ContentView)b).ControlTemplate, (View)o, (View)n));

        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }

        internal override View TemplatedContent => Content;
    }

    [ContentProperty("Content")]
    public class ContentPresenter : Layout
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ContentPresenter), null,
            propertyChanged: (b, o, n) => ((ContentPresenter)b).OnContentChanged((View)o, (View)n));

        public ContentPresenter()
        {
            SetBinding(ContentProperty, new TemplateBinding("Content"));
        }

        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }

        void OnContentChanged(View oldContent, View newContent)
        {
            RemoveLogical(oldContent);
            if (newContent?.Parent is Element previous && previous != this)
            {
                previous.RemoveLogical(newContent);
            }
            AddLogical(newContent);
        }

        internal void ClearContent()
        {
            foreach (var child in Logical.ToList())
            {
                RemoveLogical(child);
            }
        }
    }

    public class Frame : ContentView
    {
        public static readonly BindableProperty HasShadowProperty = BindableProperty.Create(nameof(HasShadow), typeof(bool), typeof(Frame), true);
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(Frame), Color.Default);
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(nameof(CornerRadius), typeof(float), typeof(Frame), -1f);

        public Frame()
        {
            SetValue(PaddingProperty, new Thickness(20), true);
        }

        public bool HasShadow { get => (bool)GetValue(HasShadowProperty); set => SetValue(HasShadowProperty, value); }
        public Color BorderColor { get => (Color)GetValue(BorderColorProperty); set => SetValue(BorderColorProperty, value); }
        public float CornerRadius { get => (float)GetValue(CornerRadiusProperty); set => SetValue(CornerRadiusProperty, value); }
    }

    public class ScrolledEventArgs : EventArgs
    {
        public ScrolledEventArgs(double x, double y)
        {
            ScrollX = x;
            ScrollY = y;
        }

        public double ScrollX { get; }
        public double ScrollY { get; }
    }

    [ContentProperty("Content")]
    public class ScrollView : Layout
    {
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(ScrollView), null,
            propertyChanged: (b, o, n) =>
            {
                ((ScrollView)b).RemoveLogical((View)o);
                ((ScrollView)b).AddLogical((View)n);
            });
        public static readonly BindableProperty OrientationProperty = BindableProperty.Create(nameof(Orientation), typeof(ScrollOrientation), typeof(ScrollView), ScrollOrientation.Vertical);
        static readonly BindablePropertyKey ScrollXPropertyKey = BindableProperty.CreateReadOnly(nameof(ScrollX), typeof(double), typeof(ScrollView), 0d);
        public static readonly BindableProperty ScrollXProperty = ScrollXPropertyKey.BindableProperty;
        static readonly BindablePropertyKey ScrollYPropertyKey = BindableProperty.CreateReadOnly(nameof(ScrollY), typeof(double), typeof(ScrollView), 0d);
        public static readonly BindableProperty ScrollYProperty = ScrollYPropertyKey.BindableProperty;

        public event EventHandler<ScrolledEventArgs> Scrolled;

        public View Content { get => (View)GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public ScrollOrientation Orientation { get => (ScrollOrientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }
        public double ScrollX => (double)GetValue(ScrollXProperty);
        public double ScrollY => (double)GetValue(ScrollYProperty);

        /// <summary>
        /// This stub ignores animated. It sets ScrollX and ScrollY and raises Scrolled at once. In
        /// Xamarin.Forms, the platform renderer performs the scroll and reports the new position.
        /// </summary>
        public Task ScrollToAsync(double x, double y, bool animated)
        {
            SetValue(ScrollXPropertyKey, x);
            SetValue(ScrollYPropertyKey, y);
            Scrolled?.Invoke(this, new ScrolledEventArgs(x, y));
            return StandIn.Platform.CompletedOnMainThread();
        }

        /// <summary>
        /// This stub ignores position and scrolls to the element's X and Y. Xamarin.Forms works out
        /// the offset from the ScrollToPosition value.
        /// </summary>
        public Task ScrollToAsync(Element element, ScrollToPosition position, bool animated)
        {
            var view = element as VisualElement;
            return ScrollToAsync(view?.X ?? 0, view?.Y ?? 0, animated);
        }
    }

    public class ElementTemplate : IDataTemplate
    {
        internal ElementTemplate()
        {
        }

        internal ElementTemplate(Type type) : this(() => Activator.CreateInstance(type))
        {
        }

        internal ElementTemplate(Func<object> loadTemplate)
        {
            LoadTemplate = loadTemplate ?? throw new ArgumentNullException(nameof(loadTemplate));
        }

        internal Func<object> LoadTemplate { get; set; }

        Func<object> IDataTemplate.LoadTemplate
        {
            get => LoadTemplate;
            set => LoadTemplate = value;
        }

        public object CreateContent()
        {
            if (LoadTemplate == null)
            {
                throw new InvalidOperationException("LoadTemplate should not be null");
            }
            var content = LoadTemplate();
            SetupContent(content);
            return content;
        }

        internal virtual void SetupContent(object content)
        {
        }
    }

    public class DataTemplate : ElementTemplate
    {
        public DataTemplate()
        {
        }

        public DataTemplate(Type type) : base(type)
        {
        }

        public DataTemplate(Func<object> loadTemplate) : base(loadTemplate)
        {
        }

        public IDictionary<BindableProperty, BindingBase> Bindings { get; } = new Dictionary<BindableProperty, BindingBase>();
        public IDictionary<BindableProperty, object> Values { get; } = new Dictionary<BindableProperty, object>();

        public void SetBinding(BindableProperty property, BindingBase binding) => Bindings[property] = binding;
        public void SetValue(BindableProperty property, object value) => Values[property] = value;

        internal override void SetupContent(object content)
        {
            if (content is BindableObject bindable)
            {
                foreach (var kv in Values)
                {
                    bindable.SetValue(kv.Key, kv.Value);
                }
                foreach (var kv in Bindings)
                {
                    bindable.SetBinding(kv.Key, kv.Value.Clone());
                }
            }
        }
    }

    public abstract class DataTemplateSelector : DataTemplate
    {
        /// <summary>
        /// This stub follows a nested selector and returns its choice. Xamarin.Forms throws
        /// NotSupportedException when OnSelectTemplate returns another DataTemplateSelector.
        /// </summary>
        public DataTemplate SelectTemplate(object item, BindableObject container)
        {
            var template = OnSelectTemplate(item, container);
            return template is DataTemplateSelector selector ? selector.SelectTemplate(item, container) : template;
        }

        protected abstract DataTemplate OnSelectTemplate(object item, BindableObject container);
    }

    public class ControlTemplate : ElementTemplate
    {
        public ControlTemplate()
        {
        }

        public ControlTemplate(Type type) : base(type)
        {
        }

        public ControlTemplate(Func<object> createTemplate) : base(createTemplate)
        {
        }
    }
}
