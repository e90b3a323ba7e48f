/*
 * A tappable error view whose displayed text and tap command are bindable properties. Setting Text
 * copies the value straight into the XAML label, and assigning TappedCommand attaches a tap
 * gesture that runs it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ErrorControl : ContentView
    {
        public static BindableProperty TappedCommandProperty = BindableProperty.Create(
            "TappedCommand", typeof(Command), typeof(ErrorControl), propertyChanged: (b, o, n) =>
            {
                // Only a change away from a null old value adds a recognizer. A later replacement
                // of a non-null command leaves the earlier recognizer and its command in place.
                if (o == null)
                    ((ErrorControl)b).GestureRecognizers.Add(new TapGestureRecognizer { Command = (Command)n });
            });
        public Command TappedCommand
        {
            get => (Command)GetValue(TappedCommandProperty);
            set => SetValue(TappedCommandProperty, value);
        }

        public static BindableProperty TextProperty = BindableProperty.Create(
            "Text", typeof(string), typeof(ErrorControl), propertyChanged: (b, o, n) =>
            {
                ((ErrorControl)b).label.Text = (string)n;
            });
        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public ErrorControl()
        {
            InitializeComponent();
            GestureRecognizers.Add(new TapGestureRecognizer { Command = TappedCommand });
        }
    }
}
