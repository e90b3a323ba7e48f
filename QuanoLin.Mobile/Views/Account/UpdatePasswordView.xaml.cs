/*
 * Builds the update-password page: it passes the caller's completion callback to its view model,
 * labels the save and cancel buttons from shared text resources, then finishes the base setup.
 */
using System;
using QuanoLin.Mobile.Views.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdatePasswordView : UpdatePasswordViewXaml
    {
        public UpdatePasswordView(Action doneCallback)
        {
            InitializeComponent();
            ViewModel.DoneCallback = doneCallback;

            // Captions are looked up in the common resource fields, keyed by the same name as the
            // button control.
            saveButton.Text = ViewModel.StringResources.GetCommonField("saveButton");
            cancelButton.Text = ViewModel.StringResources.GetCommonField("cancelButton");
            
            InitializeInternal(false, false);
        }
    }
}
