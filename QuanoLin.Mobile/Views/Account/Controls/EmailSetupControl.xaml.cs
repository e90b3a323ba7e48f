/*
 * Shows an email entry and a confirmation entry, where Return in the first moves focus to the
 * second and Return in the second runs a bindable done command.
 */
using QuanoLin.Mobile.ViewModels.Account;
using SymeFen.Mobile.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Account.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmailSetupControl : ContentView
    {
        /// <summary>
        /// The change callback copies each new value onto the confirmation entry's ReturnCommand,
        /// so setting or binding DoneCommand is what makes Return there act.
        /// </summary>
        public static BindableProperty DoneCommandProperty =
           BindableProperty.Create(
               nameof(DoneCommand),
               typeof(Command),
               typeof(EmailSetupControl),
               null,
               BindingMode.OneWay,
               null,
               (s, o, n) => ((EmailSetupControl)s).emailConfirmEntry.ReturnCommand = (Command)n);

        public EmailSetupControl()
        {
            InitializeComponent();

            emailEntry.Focus();

            // Return in the first entry only moves focus onward and never runs DoneCommand.
            emailEntry.ReturnCommand = new Command(() =>
            {
                emailConfirmEntry.Focus();
            });
        }

        public Command DoneCommand
        {
            get => (Command)GetValue(DoneCommandProperty);
            set => SetValue(DoneCommandProperty, value);
        }
    }
}
