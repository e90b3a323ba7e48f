// Stand-in for SymeFen.Mobile.Controls list views (CarouselLayout, PagerIndicatorDots, FullScreenListPicker): written from the app's callers.
// Each item becomes an ordinary Xamarin.Forms view (from the item template, or a tappable Label) so a host can show and pick it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace SymeFen.Mobile.Controls
{
    /// <summary>
    /// Each control throws away and rebuilds its whole child tree whenever a watched property
    /// changes, so no view is reused between builds. CarouselLayout lays out one template instance
    /// per item in a horizontal stack, with the item as BindingContext, and also rebuilds on
    /// collection changes when the source is observable; without both a source and a template it
    /// shows an empty stack. PagerIndicatorDots draws one selected or unselected mark per item, and
    /// a tap sets SelectedItem, which triggers a rebuild. FullScreenListPicker shows a bold Text
    /// header over tappable labels whose tap runs ItemSelectedCommand with that item's zero-based
    /// position.
    /// </summary>
    public class CarouselLayout : ScrollView
    {
        public enum IndicatorStyleEnum
        {
            None,
            Dots,
            Tabs
        }

        public static readonly BindableProperty ItemsSourceProperty = Create<IEnumerable>(nameof(ItemsSource), null, BindingMode.OneWay, c => c.Subscribe());
        public static readonly BindableProperty ItemTemplateProperty = Create<DataTemplate>(nameof(ItemTemplate), null, BindingMode.OneWay, c => c.Build());
        public static readonly BindableProperty SelectedItemProperty = Create<object>(nameof(SelectedItem), null, BindingMode.TwoWay);
        public static readonly BindableProperty IndicatorStyleProperty = Create(nameof(IndicatorStyle), IndicatorStyleEnum.None);

        INotifyCollectionChanged _observed;

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public IndicatorStyleEnum IndicatorStyle
        {
            get => (IndicatorStyleEnum)GetValue(IndicatorStyleProperty);
            set => SetValue(IndicatorStyleProperty, value);
        }

        void Subscribe()
        {
            if (_observed != null)
            {
                _observed.CollectionChanged -= OnItemsChanged;
            }
            _observed = ItemsSource as INotifyCollectionChanged;
            if (_observed != null)
            {
                _observed.CollectionChanged += OnItemsChanged;
            }
            Build();
        }

        void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => Build();

        void Build()
        {
            var pages = new StackLayout { Orientation = StackOrientation.Horizontal };
            if (ItemsSource != null && ItemTemplate != null)
            {
                foreach (var item in ItemsSource)
                {
                    var page = (View)ItemTemplate.CreateContent();
                    page.BindingContext = item;
                    pages.Children.Add(page);
                }
            }
            Content = pages;
        }

        static BindableProperty Create<TValue>(string name, TValue defaultValue = default, BindingMode mode = BindingMode.OneWay, Action<CarouselLayout> changed = null)
            => ControlExtensions.Property(name, defaultValue, mode, changed);
    }

    public class PagerIndicatorDots : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = Create<IEnumerable>(nameof(ItemsSource), null, BindingMode.OneWay, d => d.Build());
        public static readonly BindableProperty SelectedItemProperty = Create<object>(nameof(SelectedItem), null, BindingMode.TwoWay, d => d.Build());
        public static readonly BindableProperty DotColorProperty = Create(nameof(DotColor), Color.Default, BindingMode.OneWay, d => d.Build());
        public static readonly BindableProperty DotSizeProperty = Create(nameof(DotSize), 5.0);

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public Color DotColor
        {
            get => (Color)GetValue(DotColorProperty);
            set => SetValue(DotColorProperty, value);
        }

        public double DotSize
        {
            get => (double)GetValue(DotSizeProperty);
            set => SetValue(DotSizeProperty, value);
        }

        void Build()
        {
            var dots = new StackLayout { Orientation = StackOrientation.Horizontal, HorizontalOptions = LayoutOptions.Center };
            foreach (var item in ItemsSource?.Cast<object>() ?? Enumerable.Empty<object>())
            {
                var dot = new Label { Text = Equals(item, SelectedItem) ? "●" : "○", TextColor = DotColor };
                dot.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => SelectedItem = item) });
                dots.Children.Add(dot);
            }
            Content = dots;
        }

        static BindableProperty Create<TValue>(string name, TValue defaultValue = default, BindingMode mode = BindingMode.OneWay, Action<PagerIndicatorDots> changed = null)
            => ControlExtensions.Property(name, defaultValue, mode, changed);
    }

    public class FullScreenListPicker : ContentView
    {
        public static readonly BindableProperty ItemsProperty = Create<IEnumerable<string>>(nameof(Items), null, p => p.Build());
        public static readonly BindableProperty TextProperty = Create<string>(nameof(Text), null, p => p.Build());
        public static readonly BindableProperty TextColorProperty = Create(nameof(TextColor), Color.Default, p => p.Build());
        public static readonly BindableProperty ItemSelectedCommandProperty = Create<ICommand>(nameof(ItemSelectedCommand));

        public IEnumerable<string> Items
        {
            get => (IEnumerable<string>)GetValue(ItemsProperty);
            set => SetValue(ItemsProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public ICommand ItemSelectedCommand
        {
            get => (ICommand)GetValue(ItemSelectedCommandProperty);
            set => SetValue(ItemSelectedCommandProperty, value);
        }

        void Build()
        {
            var list = new StackLayout { Children = { new Label { Text = Text, TextColor = TextColor, FontAttributes = FontAttributes.Bold } } };
            var index = 0;
            foreach (var item in Items ?? Enumerable.Empty<string>())
            {
                var position = index++;
                var label = new Label { Text = item, TextColor = TextColor };
                label.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => ItemSelectedCommand.Run(position)) });
                list.Children.Add(label);
            }
            Content = new ScrollView { Content = list };
        }

        static BindableProperty Create<TValue>(string name, TValue defaultValue = default, Action<FullScreenListPicker> changed = null)
            => ControlExtensions.Property(name, defaultValue, BindingMode.OneWay, changed);
    }
}
