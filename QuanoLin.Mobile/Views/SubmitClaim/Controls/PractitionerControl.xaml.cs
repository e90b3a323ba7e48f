/*
 * Practitioner row view whose delete and edit buttons pass taps to two bindable commands, sending
 * the view's current BindingContext as the parameter. If the parent hasn't bound a command,
 * tapping that button does nothing.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PractitionerControl : ContentView
    {
        public static BindableProperty DeleteCommandProperty = BindableProperty.Create(nameof(DeleteCommand),
            typeof(Command),
            typeof(PractitionerControl));

        public static BindableProperty EditCommandProperty = BindableProperty.Create(nameof(EditCommand),
            typeof(Command),
            typeof(PractitionerControl));

        public PractitionerControl()
        {
            InitializeComponent();

            // The wrapper reads DeleteCommand and BindingContext at tap time, so a command or item
            // bound after construction is still picked up.
            deleteButton.Command = new Command(() => { DeleteCommand?.Execute(BindingContext); });

            editButton.Command = new Command(() => { EditCommand?.Execute(BindingContext); });
        }

        public Command DeleteCommand
        {
            get => (Command) GetValue(PractitionerControl.DeleteCommandProperty);
            set => SetValue(PractitionerControl.DeleteCommandProperty, value);
        }

        public Command EditCommand
        {
            get => (Command) GetValue(PractitionerControl.EditCommandProperty);
            set => SetValue(PractitionerControl.EditCommandProperty, value);
        }
    }
}
