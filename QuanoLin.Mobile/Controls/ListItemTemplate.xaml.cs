/*
 * Reusable list row that shows a main label, an optional sub-label and a coloured icon, and runs a
 * command when tapped. Each bindable property's change callback pushes the new value straight into
 * the XAML-named child views, so InitializeComponent must have created label, subLabel and icon
 * before any value is set. Text and SubText changes both re-run SetTextVerticalAlignment, which
 * positions the main label by whether sub-text is present. Taps go through one gesture recognizer
 * whose command and parameter follow the Command and CommandParameter properties.
 */
using SymeFen.Mobile.Controls.Controls;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListItemTemplate : ContentView
    {
        /// <summary>
        /// Defaults to black and copies each new colour onto the main label.
        /// </summary>
        public static BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(ListItemTemplate), Color.Black, BindingMode.TwoWay, null, (b,o,n) => 
        {
            ((ListItemTemplate)b).label.TextColor = (Color)n;
        });

        /// <summary>
        /// Re-checks alignment after every text change, since the main label's position depends on
        /// whether the sub-label has text.
        /// </summary>
        public static BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(ListItemTemplate), default(string), BindingMode.TwoWay, null, (b, o, n) =>
        {
            ((ListItemTemplate)b).label.Text = (string)n;
            ((ListItemTemplate)b).SetTextVerticalAlignment();
        });

        public static BindableProperty IconColorProperty = BindableProperty.Create(nameof(IconColor), typeof(Color), typeof(ListItemTemplate), Color.Black, BindingMode.TwoWay, null, (b, o, n) =>
        {
            ((ListItemTemplate)b).icon.FillColor = (Color)n;
        });

        public static BindableProperty SubTextProperty = BindableProperty.Create(nameof(SubText), typeof(string), typeof(ListItemTemplate), default(string), BindingMode.TwoWay, null, (b, o, n) =>
        {
            // Only a non-empty value is copied and makes the sub-label visible; null or empty
            // leaves the sub-label's text and visibility as they were.
            if(n != null && !string.IsNullOrEmpty((string)n))
            {
                ((ListItemTemplate)b).subLabel.Text = (string)n;
                ((ListItemTemplate)b).subLabel.IsVisible = true;
                ((ListItemTemplate)b).SetTextVerticalAlignment();
            }
            
        });

        public static BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ListItemTemplate), null, BindingMode.TwoWay, null, CommandPropertyChanged, null, null, null);
        /// <summary>
        /// One recognizer per instance; the Command and CommandParameter callbacks write into it,
        /// so this initializer must run before either property changes.
        /// </summary>
        private readonly TapGestureRecognizer _tapGestureRecognizer = new TapGestureRecognizer();
        public static BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(ListItemTemplate), null, BindingMode.TwoWay, null, CommandParameterPropertyChanged, null, null, null);

        public string SubText
        {
            get { return (string)GetValue(SubTextProperty); }
            set { SetValue(SubTextProperty, value); }
        }

        public ListItemTemplate()
        {
            InitializeComponent();
            // Attaching the recognizer to the whole view lets a tap anywhere on the row fire the
            // bound command.
            GestureRecognizers.Add(_tapGestureRecognizer);
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }


        public Color IconColor
        {
            get { return (Color)GetValue(IconColorProperty); }
            set { SetValue(IconColorProperty, value); }
        }


        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        private static void CommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ((ListItemTemplate)bindable)._tapGestureRecognizer.Command = (ICommand)newValue;
        }

        private static void CommandParameterPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ListItemTemplate)bindable;
            // A null parameter is not forwarded, so the recognizer keeps whatever parameter it
            // last received.
            if (newValue != null)
            {
                control._tapGestureRecognizer.CommandParameter = newValue;
            }
        }

        /// <summary>
        /// Centres the main label when the sub-label has no text, otherwise aligns it to the End
        /// edge; for example, setting SubText to "Details" switches it from Center to End.
        /// </summary>
        private void SetTextVerticalAlignment()
        {
            if (string.IsNullOrEmpty(subLabel.Text))
            {
                label.VerticalTextAlignment = Xamarin.Forms.TextAlignment.Center;
            }
            else
            {
                label.VerticalTextAlignment = Xamarin.Forms.TextAlignment.End;
            }
        }
    }
}
