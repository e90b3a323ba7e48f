// Stand-in for SymeFen.Mobile.Converters, SymeFen.Mobile.Controls.Behaviors and SymeFen.Mobile.Controls.Triggers: written from the app's XAML.
using System;
using System.Globalization;
using SymeFen.Mobile.Controls;
using Xamarin.Forms;

namespace SymeFen.Mobile.Converters
{
    /// <summary>
    /// Negation treats any value but true as false, in both directions; the length behavior trims
    /// the inner Entry's text to MaxLength on each change; the scale trigger only sets Scale to 1.
    /// </summary>
    public class BooleanNegationConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(value is bool b && b);
    }

    public class StringToVisiblityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !string.IsNullOrEmpty(value as string);

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}

namespace SymeFen.Mobile.Controls.Behaviors
{
    public class MaxLengthEntryBehavior : Behavior<MaterialEntry>
    {
        public int MaxLength { get; set; }

        protected override void OnAttachedTo(MaterialEntry bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.Entry.TextChanged += OnTextChanged;
        }

        protected override void OnDetachingFrom(MaterialEntry bindable)
        {
            bindable.Entry.TextChanged -= OnTextChanged;
            base.OnDetachingFrom(bindable);
        }

        void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            if (e.NewTextValue != null && e.NewTextValue.Length > MaxLength)
            {
                ((Entry)sender).Text = e.NewTextValue.Substring(0, MaxLength);
            }
        }
    }
}

namespace SymeFen.Mobile.Controls.Triggers
{
    public class ScaleInTriggerAction : TriggerAction<VisualElement>
    {
        public double StartsFrom { get; set; }

        public Easing Easing { get; set; }

        protected override void Invoke(VisualElement sender)
        {
            sender.Scale = 1;
        }
    }
}
