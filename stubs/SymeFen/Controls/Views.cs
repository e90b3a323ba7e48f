// Stand-in for SymeFen.Mobile.Controls views (Loading, Checkbox, TouchableContentView, TappableLabel, BoldableLabel, HtmlLabel,
// ScrollView2, ActivityIndicator2): written from the app's callers; built from Xamarin.Forms views and tap recognizers; no drawing.
using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Input;
using Xamarin.Forms;

namespace SymeFen.Mobile.Controls
{
    /// <summary>
    /// Views built from labels, indicators and tap gestures. Taps on Checkbox, TouchableContentView
    /// and TappableLabel run the bound command only when it is set and can execute; Checkbox flips
    /// IsChecked first and draws its mark as bracketed text, round for Circle. BoldableLabel splits
    /// MarkdownText on double asterisks and bolds every second piece, so "a **b** c" gives a bold
    /// "b". HtmlLabel turns br and closing p tags into line breaks, strips all other tags and
    /// decodes entities each time a non-null Text is set. ScrollView2 and ActivityIndicator2 add
    /// nothing to their base classes.
    /// </summary>
    public class Loading : ContentView
    {
        public static readonly BindableProperty LoadingMessageProperty = Create<string>(nameof(LoadingMessage));
        public static readonly BindableProperty IsRunningProperty = Create(nameof(IsRunning), true);

        public Loading()
        {
            var indicator = new ActivityIndicator();
            indicator.Bind(ActivityIndicator.IsRunningProperty, this, nameof(IsRunning));
            var label = new Label();
            label.Bind(Label.TextProperty, this, nameof(LoadingMessage));
            Content = new StackLayout { VerticalOptions = LayoutOptions.Center, Children = { indicator, label } };
        }

        public string LoadingMessage
        {
            get => (string)GetValue(LoadingMessageProperty);
            set => SetValue(LoadingMessageProperty, value);
        }

        public bool IsRunning
        {
            get => (bool)GetValue(IsRunningProperty);
            set => SetValue(IsRunningProperty, value);
        }

        static BindableProperty Create<TValue>(string name, TValue defaultValue = default)
            => ControlExtensions.Property<Loading, TValue>(name, defaultValue, BindingMode.OneWay, null);
    }

    public class Checkbox : ContentView
    {
        public enum CheckShape
        {
            Circle,
            Rectangle
        }

        public static readonly BindableProperty IsCheckedProperty = Create(nameof(IsChecked), false, BindingMode.TwoWay, c => c.ShowMark());
        public static readonly BindableProperty CommandProperty = Create<ICommand>(nameof(Command));
        public static readonly BindableProperty CheckColorProperty = Create(nameof(CheckColor), Color.Default);
        public static readonly BindableProperty FillColorProperty = Create(nameof(FillColor), Color.Default);
        public static readonly BindableProperty OutlineColorProperty = Create(nameof(OutlineColor), Color.Default);
        public static readonly BindableProperty ShapeProperty = Create(nameof(Shape), CheckShape.Rectangle, BindingMode.OneWay, c => c.ShowMark());

        readonly Label _mark = new Label();

        public Checkbox()
        {
            Content = _mark;
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(Toggle) });
            ShowMark();
        }

        void Toggle()
        {
            IsChecked = !IsChecked;
            Command.Run();
        }

        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public Color CheckColor
        {
            get => (Color)GetValue(CheckColorProperty);
            set => SetValue(CheckColorProperty, value);
        }

        public Color FillColor
        {
            get => (Color)GetValue(FillColorProperty);
            set => SetValue(FillColorProperty, value);
        }

        public Color OutlineColor
        {
            get => (Color)GetValue(OutlineColorProperty);
            set => SetValue(OutlineColorProperty, value);
        }

        public CheckShape Shape
        {
            get => (CheckShape)GetValue(ShapeProperty);
            set => SetValue(ShapeProperty, value);
        }

        void ShowMark()
        {
            var mark = IsChecked ? "x" : " ";
            _mark.Text = Shape == CheckShape.Circle ? $"({mark})" : $"[{mark}]";
        }

        static BindableProperty Create<TValue>(string name, TValue defaultValue = default, BindingMode mode = BindingMode.OneWay, Action<Checkbox> changed = null)
            => ControlExtensions.Property(name, defaultValue, mode, changed);
    }

    public class TouchableContentView : ContentView
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(TouchableContentView));

        public TouchableContentView()
        {
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => OnTouchUp(false)) });
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public virtual bool OnTouchUp(bool cancelTouch)
        {
            if (!cancelTouch)
            {
                Command.Run();
            }
            return true;
        }
    }

    public class TappableLabel : Label
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(TappableLabel));

        public TappableLabel()
        {
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => Command.Run()) });
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }
    }

    public class BoldableLabel : Label
    {
        public static readonly BindableProperty MarkdownTextProperty = BindableProperty.Create(nameof(MarkdownText), typeof(string), typeof(BoldableLabel),
            propertyChanged: (b, o, n) => ((BoldableLabel)b).ShowMarkdown((string)n));

        public string MarkdownText
        {
            get => (string)GetValue(MarkdownTextProperty);
            set => SetValue(MarkdownTextProperty, value);
        }

        void ShowMarkdown(string markdown)
        {
            var text = new FormattedString();
            var parts = (markdown ?? "").Split(new[] { "**" }, StringSplitOptions.None);
            for (var i = 0; i < parts.Length; i++)
            {
                if (parts[i].Length > 0)
                {
                    text.Spans.Add(new Span { Text = parts[i], FontAttributes = i % 2 == 1 ? FontAttributes.Bold : FontAttributes.None });
                }
            }
            FormattedText = text;
        }
    }

    public class HtmlLabel : Label
    {
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == TextProperty.PropertyName && Text != null)
            {
                var text = Regex.Replace(Text, @"<br\s*/?>|</p>", "\n", RegexOptions.IgnoreCase);
                text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", ""));
                FormattedText = new FormattedString { Spans = { new Span { Text = text } } };
            }
        }
    }

    public class ScrollView2 : ScrollView
    {
    }

    public class ActivityIndicator2 : ActivityIndicator
    {
    }
}
