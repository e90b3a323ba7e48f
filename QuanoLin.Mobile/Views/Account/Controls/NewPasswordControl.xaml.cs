/*
 * Moves keyboard focus through the current, new and confirmation password fields as each return
 * key is pressed, and hands the last field's return key to whatever command is bound to
 * DoneCommand.
 */
using Xamarin.Forms;

namespace QuanoLin.Mobile.Views.Account.Controls
{
    public partial class NewPasswordControl : ContentView
    {
        public NewPasswordControl()
        {
            InitializeComponent();

            passwordEntry.Focus();
            passwordEntry.ReturnCommand = new Command(() => {
                newPasswordEntry.Focus();
            });
            
            newPasswordEntry.ReturnCommand = new Command(() => {
                confirmPasswordEntry.Focus();
            });
        }

        /// <summary>
        /// Each new DoneCommand value, including null, is copied onto the confirmation entry's
        /// ReturnCommand by the change callback.
        /// </summary>
        public static BindableProperty DoneCommandProperty = BindableProperty.Create("DoneCommand", typeof(Command), typeof(NewPasswordControl), default(Command), BindingMode.TwoWay,
            propertyChanged: (s, o, n) => ((NewPasswordControl) s).confirmPasswordEntry.ReturnCommand = (Command) n);

        public Command DoneCommand
        {
            get => (Command) GetValue(DoneCommandProperty);
            set => SetValue(DoneCommandProperty, value);
        }
    }
}
