/*
 * Sets up the banking-update screen. It hands the caller's done and cancel actions to the view
 * model, labels both buttons from shared string resources, and chains field focus on the Return
 * key.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdateBankingView : UpdateBankingViewXaml
    {
        public UpdateBankingView(Action doneCallback, Action cancelCallback)
        {
            InitializeComponent();

            ViewModel.DoneCallback = doneCallback;
            ViewModel.CancelCallback = cancelCallback;

            saveButton.Text = ViewModel.StringResources.GetCommonField("saveButton");
            cancelButton.Text = ViewModel.StringResources.GetCommonField("cancelButton");

            // Return moves focus from password to transit to institution to account; this
            // constructor gives the account field no return command.
            passwordEntry.ReturnCommand = new Command(() => transit.Focus());
            transit.ReturnCommand = new Command(() => institution.Focus());
            institution.ReturnCommand = new Command(() => account.Focus());
            
            this.InitializeInternal(false, false);
        }
    }
}
