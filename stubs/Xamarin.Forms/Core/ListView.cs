// Stand-in for Xamarin.Forms (ItemsView, ListView, Cell, ViewCell, TextCell): written from the app's callers; no rendering.
// Every item gets its cell at once (no virtualization); the cells are the ListView's logical children, in order, between the
// header and the footer. A host taps a row with NotifyRowTapped(item).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;

namespace Xamarin.Forms
{
    public class ItemTappedEventArgs : EventArgs
    {
        public ItemTappedEventArgs(object group, object item)
        {
            Group = group;
            Item = item;
        }

        public object Group { get; }
        public object Item { get; }
    }

    public class SelectedItemChangedEventArgs : EventArgs
    {
        public SelectedItemChangedEventArgs(object selectedItem)
        {
            SelectedItem = selectedItem;
        }

        public object SelectedItem { get; }
    }

    public sealed class ItemVisibilityEventArgs : EventArgs
    {
        public ItemVisibilityEventArgs(object item)
        {
            Item = item;
        }

        public object Item { get; }
    }

    public abstract class Cell : Element
    {
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(Cell), true);

        IList<MenuItem> _contextActions;

        public event EventHandler Tapped;
        public event EventHandler Appearing;
        public event EventHandler Disappearing;

        public bool IsEnabled { get => (bool)GetValue(IsEnabledProperty); set => SetValue(IsEnabledProperty, value); }

        public IList<MenuItem> ContextActions => _contextActions
            ?? (_contextActions = new ElementCollection<MenuItem>(m => AddInheritor(m), m => RemoveInheritor(m)));

        public bool HasContextActions => _contextActions?.Count > 0;

        protected internal virtual void OnTapped()
        {
            Tapped?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnAppearing()
        {
            Appearing?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnDisappearing()
        {
            Disappearing?.Invoke(this, EventArgs.Empty);
        }

        internal void SendAppearing() => OnAppearing();
        internal void SendDisappearing() => OnDisappearing();
    }

    [ContentProperty("View")]
    public class ViewCell : Cell
    {
        View _view;

        public View View
        {
            get => _view;
            set
            {
                if (_view == value)
                {
                    return;
                }
                OnPropertyChanging();
                RemoveLogical(_view);
                _view = value;
                AddLogical(_view);
                OnPropertyChanged();
            }
        }
    }

    public class TextCell : Cell
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(TextCell), null);
        public static readonly BindableProperty DetailProperty = BindableProperty.Create(nameof(Detail), typeof(string), typeof(TextCell), null);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(TextCell), Color.Default);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(TextCell), null);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(TextCell), null);

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public string Detail { get => (string)GetValue(DetailProperty); set => SetValue(DetailProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

        protected internal override void OnTapped()
        {
            base.OnTapped();
            if (Command?.CanExecute(CommandParameter) == true)
            {
                Command.Execute(CommandParameter);
            }
        }
    }

    public abstract class ItemsView<TVisual> : View where TVisual : BindableObject
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(ItemsView<TVisual>), null,
            propertyChanged: (b, o, n) => ((ItemsView<TVisual>)b).OnItemsSourceChanged((IEnumerable)o, (IEnumerable)n));
        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(ItemsView<TVisual>), null,
            propertyChanged: (b, o, n) => ((ItemsView<TVisual>)b).OnTemplateChanged());

        internal ItemsView()
        {
        }

        public IEnumerable ItemsSource { get => (IEnumerable)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public DataTemplate ItemTemplate { get => (DataTemplate)GetValue(ItemTemplateProperty); set => SetValue(ItemTemplateProperty, value); }

        internal virtual void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            OnItemsChanged();
        }

        internal abstract void OnItemsChanged();

        internal abstract void OnTemplateChanged();
    }

    public class ListView : ItemsView<Cell>
    {
        public static readonly BindableProperty IsPullToRefreshEnabledProperty = BindableProperty.Create(nameof(IsPullToRefreshEnabled), typeof(bool), typeof(ListView), false);
        public static readonly BindableProperty IsRefreshingProperty = BindableProperty.Create(nameof(IsRefreshing), typeof(bool), typeof(ListView), false, BindingMode.TwoWay);
        public static readonly BindableProperty RefreshCommandProperty = BindableProperty.Create(nameof(RefreshCommand), typeof(ICommand), typeof(ListView), null);
        public static readonly BindableProperty HeaderProperty = BindableProperty.Create(nameof(Header), typeof(object), typeof(ListView), null,
            propertyChanged: (b, o, n) => ((ListView)b).OnItemsChanged());
        public static readonly BindableProperty HeaderTemplateProperty = BindableProperty.Create(nameof(HeaderTemplate), typeof(DataTemplate), typeof(ListView), null,
            propertyChanged: (b, o, n) => ((ListView)b).OnItemsChanged());
        public static readonly BindableProperty FooterProperty = BindableProperty.Create(nameof(Footer), typeof(object), typeof(ListView), null,
            propertyChanged: (b, o, n) => ((ListView)b).OnItemsChanged());
        public static readonly BindableProperty FooterTemplateProperty = BindableProperty.Create(nameof(FooterTemplate), typeof(DataTemplate), typeof(ListView), null,
            propertyChanged: (b, o, n) => ((ListView)b).OnItemsChanged());
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(ListView), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((ListView)b).ItemSelected?.Invoke(b, new SelectedItemChangedEventArgs(n)));
        public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create(nameof(SelectionMode), typeof(ListViewSelectionMode), typeof(ListView), ListViewSelectionMode.Single);
        public static readonly BindableProperty HasUnevenRowsProperty = BindableProperty.Create(nameof(HasUnevenRows), typeof(bool), typeof(ListView), false);
        public static readonly BindableProperty RowHeightProperty = BindableProperty.Create(nameof(RowHeight), typeof(int), typeof(ListView), -1);
        public static readonly BindableProperty GroupHeaderTemplateProperty = BindableProperty.Create(nameof(GroupHeaderTemplate), typeof(DataTemplate), typeof(ListView), null,
            propertyChanged: (b, o, n) => ((ListView)b).OnTemplateChanged());
        public static readonly BindableProperty IsGroupingEnabledProperty = BindableProperty.Create(nameof(IsGroupingEnabled), typeof(bool), typeof(ListView), false,
            propertyChanged: (b, o, n) => ((ListView)b).OnItemsSourceChanged(((ListView)b).ItemsSource, ((ListView)b).ItemsSource));
        public static readonly BindableProperty SeparatorVisibilityProperty = BindableProperty.Create(nameof(SeparatorVisibility), typeof(SeparatorVisibility), typeof(ListView), SeparatorVisibility.Default);
        public static readonly BindableProperty SeparatorColorProperty = BindableProperty.Create(nameof(SeparatorColor), typeof(Color), typeof(ListView), Color.Default);
        public static readonly BindableProperty RefreshControlColorProperty = BindableProperty.Create(nameof(RefreshControlColor), typeof(Color), typeof(ListView), Color.Default);

        sealed class Row
        {
            public object Item;
            public object Group;
            public bool IsGroupHeader;
            public Cell Cell;
        }

        readonly List<Row> _rows = new List<Row>();
        readonly List<INotifyCollectionChanged> _watched = new List<INotifyCollectionChanged>();
        BindingBase _groupDisplayBinding;
        BindingBase _groupShortNameBinding;
        Element _headerElement;
        Element _footerElement;
        bool _building;

        public ListView() : this(ListViewCachingStrategy.RetainElement)
        {
        }

        /// <summary>
        /// The caching strategy is only stored and never read by this stub: Rebuild keeps one cell
        /// for each item whatever the value is. In Xamarin.Forms, RecycleElement makes the platform
        /// reuse cells and change their BindingContext as rows scroll.
        /// </summary>
        public ListView([Parameter("CachingStrategy")] ListViewCachingStrategy cachingStrategy)
        {
            CachingStrategy = cachingStrategy;
        }

        public event EventHandler<ItemVisibilityEventArgs> ItemAppearing;
        public event EventHandler<ItemVisibilityEventArgs> ItemDisappearing;
        public event EventHandler<SelectedItemChangedEventArgs> ItemSelected;
        public event EventHandler<ItemTappedEventArgs> ItemTapped;
        public event EventHandler Refreshing;

        public ListViewCachingStrategy CachingStrategy { get; }
        public bool IsPullToRefreshEnabled { get => (bool)GetValue(IsPullToRefreshEnabledProperty); set => SetValue(IsPullToRefreshEnabledProperty, value); }
        public bool IsRefreshing { get => (bool)GetValue(IsRefreshingProperty); set => SetValue(IsRefreshingProperty, value); }
        public ICommand RefreshCommand { get => (ICommand)GetValue(RefreshCommandProperty); set => SetValue(RefreshCommandProperty, value); }
        public object Header { get => GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }
        public DataTemplate HeaderTemplate { get => (DataTemplate)GetValue(HeaderTemplateProperty); set => SetValue(HeaderTemplateProperty, value); }
        public object Footer { get => GetValue(FooterProperty); set => SetValue(FooterProperty, value); }
        public DataTemplate FooterTemplate { get => (DataTemplate)GetValue(FooterTemplateProperty); set => SetValue(FooterTemplateProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public ListViewSelectionMode SelectionMode { get => (ListViewSelectionMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
        public bool HasUnevenRows { get => (bool)GetValue(HasUnevenRowsProperty); set => SetValue(HasUnevenRowsProperty, value); }
        public int RowHeight { get => (int)GetValue(RowHeightProperty); set => SetValue(RowHeightProperty, value); }
        public DataTemplate GroupHeaderTemplate { get => (DataTemplate)GetValue(GroupHeaderTemplateProperty); set => SetValue(GroupHeaderTemplateProperty, value); }
        public bool IsGroupingEnabled { get => (bool)GetValue(IsGroupingEnabledProperty); set => SetValue(IsGroupingEnabledProperty, value); }
        public SeparatorVisibility SeparatorVisibility { get => (SeparatorVisibility)GetValue(SeparatorVisibilityProperty); set => SetValue(SeparatorVisibilityProperty, value); }
        public Color SeparatorColor { get => (Color)GetValue(SeparatorColorProperty); set => SetValue(SeparatorColorProperty, value); }
        public Color RefreshControlColor { get => (Color)GetValue(RefreshControlColorProperty); set => SetValue(RefreshControlColorProperty, value); }

        public BindingBase GroupDisplayBinding
        {
            get => _groupDisplayBinding;
            set
            {
                _groupDisplayBinding = value;
                OnTemplateChanged();
            }
        }

        public BindingBase GroupShortNameBinding
        {
            get => _groupShortNameBinding;
            set => _groupShortNameBinding = value;
        }

        internal object ItemOf(Cell cell) => _rows.FirstOrDefault(r => r.Cell == cell)?.Item;

        public void BeginRefresh()
        {
            IsRefreshing = true;
            Refreshing?.Invoke(this, EventArgs.Empty);
            if (RefreshCommand?.CanExecute(null) == true)
            {
                RefreshCommand.Execute(null);
            }
        }

        public void EndRefresh()
        {
            IsRefreshing = false;
        }

        /// <summary>
        /// Does nothing in this stub and ignores all its arguments, unlike Xamarin.Forms, where
        /// ScrollTo asks the platform renderer to bring the item's row into view.
        /// </summary>
        public void ScrollTo(object item, ScrollToPosition position, bool animated)
        {
        }

        /// <summary>
        /// Also a no-op here, for the item, the group, the position and the animation flag alike;
        /// in Xamarin.Forms this overload scrolls to the item inside the given group.
        /// </summary>
        public void ScrollTo(object item, object group, ScrollToPosition position, bool animated)
        {
        }

        // A tap on the row showing item: selects it (unless SelectionMode is None), then the cell's Tapped and ItemTapped.
        public void NotifyRowTapped(object item)
        {
            var row = _rows.FirstOrDefault(r => !r.IsGroupHeader && Equals(r.Item, item));
            if (SelectionMode != ListViewSelectionMode.None)
            {
                SetValueCore(SelectedItemProperty, item, SetFlags.Manual | SetFlags.ClearOneWay | SetFlags.ClearDynamic);
            }
            if (row?.Cell != null && row.Cell.IsEnabled)
            {
                row.Cell.OnTapped();
            }
            ItemTapped?.Invoke(this, new ItemTappedEventArgs(row?.Group, item));
        }

        internal override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            foreach (var watched in _watched)
            {
                watched.CollectionChanged -= OnCollectionChanged;
            }
            _watched.Clear();
            Watch(newValue);
            if (IsGroupingEnabled && newValue != null)
            {
                foreach (var group in newValue)
                {
                    Watch(group);
                }
            }
            OnItemsChanged();
        }

        void Watch(object collection)
        {
            if (collection is INotifyCollectionChanged notify)
            {
                notify.CollectionChanged += OnCollectionChanged;
                _watched.Add(notify);
            }
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (StandIn.Platform.IsInvokeRequired)
            {
                StandIn.Platform.BeginInvokeOnMainThread(() => OnCollectionChanged(sender, e));
                return;
            }
            if (sender == ItemsSource && IsGroupingEnabled)
            {
                OnItemsSourceChanged(ItemsSource, ItemsSource);
            }
            else
            {
                OnItemsChanged();
            }
        }

        // New templates: every cell is made again.
        internal override void OnTemplateChanged()
        {
            foreach (var row in _rows)
            {
                row.Cell.BindingContext = null;
            }
            _rows.Clear();
            OnItemsChanged();
        }

        internal override void OnItemsChanged()
        {
            if (_building)
            {
                return;
            }
            _building = true;
            try
            {
                Rebuild();
            }
            finally
            {
                _building = false;
            }
        }

        void Rebuild()
        {
            var old = _rows.ToList();
            var rows = new List<Row>();
            var created = new List<Row>();
            Row Take(object item, object group, bool header)
            {
                var reused = old.FirstOrDefault(r => r.IsGroupHeader == header && ReferenceEquals(r.Item, item) && (item != null || r.Group == group));
                if (reused == null && item != null && item.GetType().IsValueType)
                {
                    reused = old.FirstOrDefault(r => r.IsGroupHeader == header && Equals(r.Item, item));
                }
                if (reused != null)
                {
                    old.Remove(reused);
                    reused.Group = group;
                    return reused;
                }
                var row = new Row { Item = item, Group = group, IsGroupHeader = header };
                row.Cell = header ? CreateGroupHeader(item) : CreateCell(item);
                created.Add(row);
                return row;
            }
            if (ItemsSource != null)
            {
                foreach (var entry in ItemsSource.Cast<object>().ToList())
                {
                    if (IsGroupingEnabled)
                    {
                        rows.Add(Take(entry, entry, true));
                        if (entry is IEnumerable items && !(entry is string))
                        {
                            foreach (var item in items.Cast<object>().ToList())
                            {
                                rows.Add(Take(item, entry, false));
                            }
                        }
                    }
                    else
                    {
                        rows.Add(Take(entry, null, false));
                    }
                }
            }
            // Rows whose item has left the source raise Disappearing and ItemDisappearing here,
            // during the rebuild. In Xamarin.Forms these events come from the renderer as rows
            // scroll off the screen.
            foreach (var gone in old)
            {
                RemoveLogical(gone.Cell);
                gone.Cell.SendDisappearing();
                if (!gone.IsGroupHeader)
                {
                    ItemDisappearing?.Invoke(this, new ItemVisibilityEventArgs(gone.Item));
                }
                gone.Cell.BindingContext = null;
            }
            _rows.Clear();
            _rows.AddRange(rows);

            var header = HeaderElement(Header, HeaderTemplate, _headerElement);
            var footer = HeaderElement(Footer, FooterTemplate, _footerElement);
            _headerElement = header;
            _footerElement = footer;
            var order = new List<Element>();
            if (header != null)
            {
                order.Add(header);
            }
            order.AddRange(rows.Select(r => r.Cell));
            if (footer != null)
            {
                order.Add(footer);
            }
            var wanted = new HashSet<Element>(order);
            foreach (var child in Logical.Where(c => !wanted.Contains(c)).ToList())
            {
                RemoveLogical(child);
            }
            var present = new HashSet<Element>(Logical);
            foreach (var element in order.Where(e => !present.Contains(e)))
            {
                AddLogical(element);
            }
            Logical.Clear();
            Logical.AddRange(order);
            // Each newly created row raises Appearing and, unless it is a group header,
            // ItemAppearing once, during the rebuild. A row that is reused for the same item
            // raises nothing. In Xamarin.Forms the renderer raises these events whenever a row
            // scrolls into view.
            foreach (var row in created)
            {
                row.Cell.SendAppearing();
                if (!row.IsGroupHeader)
                {
                    ItemAppearing?.Invoke(this, new ItemVisibilityEventArgs(row.Item));
                }
            }
        }

        Element HeaderElement(object content, DataTemplate template, Element current)
        {
            if (content is View view && template == null)
            {
                return view;
            }
            if (template == null)
            {
                return content == null ? null : current is Label l && l.Text == content.ToString() ? l : new Label { Text = content.ToString() };
            }
            if (current != null && current.BindingContext == (content ?? BindingContext) && current.GetValue(TemplateProperty) == template)
            {
                return current;
            }
            var element = template.CreateContent() as Element;
            if (element != null)
            {
                element.SetValue(TemplateProperty, template);
                if (content != null)
                {
                    element.BindingContext = content;
                }
            }
            return element;
        }

        static readonly BindableProperty TemplateProperty = BindableProperty.CreateAttached("Template", typeof(DataTemplate), typeof(ListView), null);

        Cell CreateCell(object item)
        {
            var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
            Cell cell;
            if (template == null)
            {
                cell = new TextCell { Text = item?.ToString() };
            }
            else
            {
                var content = template.CreateContent();
                cell = content as Cell ?? new ViewCell { View = content as View };
            }
            cell.BindingContext = item;
            return cell;
        }

        Cell CreateGroupHeader(object group)
        {
            Cell cell;
            if (GroupHeaderTemplate != null)
            {
                var content = GroupHeaderTemplate.CreateContent();
                cell = content as Cell ?? new ViewCell { View = content as View };
            }
            else
            {
                var text = new TextCell();
                if (GroupDisplayBinding != null)
                {
                    text.SetBinding(TextCell.TextProperty, GroupDisplayBinding.Clone());
                }
                else
                {
                    text.Text = group?.ToString();
                }
                cell = text;
            }
            cell.BindingContext = group;
            return cell;
        }
    }
}
