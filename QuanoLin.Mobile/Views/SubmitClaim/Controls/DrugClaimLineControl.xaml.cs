/*
 * A reusable claim-line view whose delete and edit buttons hand the line's binding context to
 * commands the host page supplies, so one page-level command can serve every line.
 */
using QuanoLin.Mobile.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DrugClaimLineControl : ContentView
    {
        /// <summary>
        /// Bindable so the parent can bind a view-model command to it from XAML.
        /// </summary>
        public static BindableProperty DeleteCommandProperty =
                            BindableProperty.Create(nameof(DeleteCommand), typeof(Command), typeof(DrugClaimLineControl));

        public static BindableProperty EditCommandProperty =
                            BindableProperty.Create(nameof(EditCommand), typeof(Command), typeof(DrugClaimLineControl));

        public DrugClaimLineControl()
        {
            InitializeComponent();

            // The command property is read when the button is tapped, so a command bound after
            // construction still runs; if none is set, the tap does nothing.
            deleteButton.Command = new Command(() => this.DeleteCommand?.Execute(this.BindingContext));
            editButton.Command = new Command(() => this.EditCommand?.Execute(this.BindingContext));
        }

        public Command DeleteCommand
        {
            get { return (Command)GetValue(DeleteCommandProperty); }
            set { SetValue(DeleteCommandProperty, value); }
        }

        public Command EditCommand
        {
            get { return (Command)GetValue(EditCommandProperty); }
            set { SetValue(EditCommandProperty, value); }
        }
    }
}
