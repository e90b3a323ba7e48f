/*
 * Sets up the security-question update screen by passing the caller's completion action to the
 * view model, labelling the save and cancel buttons from shared common strings, then running base
 * initialization.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdateSecurityQuestionView : UpdateSecurityQuestionViewXaml
    {
        public UpdateSecurityQuestionView(Action doneCallback)
        {
            // The named buttons are only assigned once the XAML loads, so the caption lines below
            // must follow this call.
            InitializeComponent();

            ViewModel.DoneCallback = doneCallback;

            saveButton.Text = ViewModel.StringResources.GetCommonField("saveButton");
            cancelButton.Text = ViewModel.StringResources.GetCommonField("cancelButton");

            InitializeInternal(false, false);
        }
    }
}
