/*
 * Sets up the form for changing an account's email address: it hands the done callback to the view
 * model, labels the save and cancel buttons from shared strings, and chains the Return key from
 * password to email to confirmation.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdateEmailView : UpdateEmailViewXaml
    {
        public UpdateEmailView(Action doneCallback)
        {
            // Has to run first, because the named controls used below are created from the XAML
            // here.
            InitializeComponent();
            ViewModel.DoneCallback = doneCallback;
            saveButton.Text = ViewModel.StringResources.GetCommonField("saveButton");
            cancelButton.Text = ViewModel.StringResources.GetCommonField("cancelButton");
            passwordEntry.ReturnCommand = new Command(() => email.Focus());
            email.ReturnCommand = new Command(() => confirmEmail.Focus());
            InitializeInternal(listenPropertyChanged: false, useLightWindowColor: false);
        }
    }
}
