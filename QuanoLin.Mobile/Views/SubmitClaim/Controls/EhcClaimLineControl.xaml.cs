/*
 * Claim line view whose delete and edit buttons forward taps to commands bound by the hosting
 * page, passing the line shown in the view.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EhcClaimLineControl : ContentView
    {
        /// <summary>
        /// No default value is given, so DeleteCommand stays null until a binding or setter
        /// supplies one.
        /// </summary>
        public static BindableProperty DeleteCommandProperty = BindableProperty.Create(
            nameof(DeleteCommand),
            typeof(Command),
            typeof(EhcClaimLineControl));

        public static BindableProperty EditCommandProperty = BindableProperty.Create(
            nameof(EditCommand),
            typeof(Command),
            typeof(EhcClaimLineControl));

        public EhcClaimLineControl()
        {
            InitializeComponent();

            // BindingContext is read at tap time, not here, so the command gets whichever line is
            // bound then; taps are ignored while DeleteCommand is null.
            deleteButton.Command = new Command(() => { DeleteCommand?.Execute(BindingContext); });

            editButton.Command = new Command(() => { EditCommand?.Execute(BindingContext); });
        }

        public Command DeleteCommand
        {
            get => (Command) GetValue(DeleteCommandProperty);
            set => SetValue(DeleteCommandProperty, value);
        }

        public Command EditCommand
        {
            get => (Command) GetValue(EditCommandProperty);
            set => SetValue(EditCommandProperty, value);
        }
    }
}
