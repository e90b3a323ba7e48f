/*
 * Shows an editing page bound to a claim, with the cob field focused and its text selected when
 * the page appears. The return key, the Done button and the hardware back button each run
 * doneCommand, but only while claim.IsValid; Cancel runs cancelCommand.
 */
using QuanoLin.Mobile.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim.Hcsa
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HcsaCobEntryView
    {
        public HcsaCobEntryView(ClaimObservable claim, Command cancelCommand, Command doneCommand)
        {
            InitializeComponent();
            BindingContext = claim;
            Title = claim.StringResources.GetNonPropertyField("CobTitle");

            // Selecting the whole text on focus means the first keystroke replaces the existing
            // value.
            cob.FocusedCommand(() =>
            {
                cob.Entry.CursorPosition = 0;
                cob.Entry.SelectionLength = cob.Entry.Text.Length;
            });

            cob.ReturnCommand = new Command(() =>
            {
                if (claim.IsValid)
                {
                    doneCommand.Execute(null);
                }
            });

            doneButton.Command = new Command(() =>
            {
                if (claim.IsValid)
                {
                    doneCommand.Execute(null);
                }
            }, () =>
            {
                return claim.IsValid;
            });

            // ChangeCanExecute makes the button re-check claim.IsValid after each edit, so it
            // enables and disables as the user types.
            cob.Entry.TextChanged += (sender, e) => ((Command)doneButton.Command).ChangeCanExecute();

            cancelButton.Command = cancelCommand;
            doneButton.Text = claim.StringResources.GetCommonField("saveButton");
            cancelButton.Text = claim.StringResources.GetCommonField("cancelButton");
            NavigationPage.SetHasBackButton(this, false);
            NavigationPage.SetHasNavigationBar(this, true);
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();
            cob.Focus();
        }

        protected override bool OnBackButtonPressed()
        {
            if ((BindingContext as ClaimObservable).IsValid)
            {
                doneButton.Command.Execute(null);
            }
            // Returning true stops the default back navigation, even when the claim is invalid.
            return true;
        }
    }
}
