/*
 * Builds a form for adding or editing a clinic, handing the caller's add and cancel callbacks to
 * the view model and chaining each field's return key so the keyboard steps through the form and
 * ends by submitting.
 */
using System;
using QuanoLin.Mobile.ViewModels.SubmitClaim.Ehc;
using QuanoLin.Data.Models;

using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim.Ehc
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddClinicView : AddClinicViewXaml
    {
        public AddClinicView(Clinic clinic, Action<Clinic> addCallback, Action cancelCallback)
            : this(addCallback, cancelCallback)
        {
            // Runs after the chained constructor has set the callbacks, so the view model is
            // already wired when it receives the clinic to edit.
            ViewModel.SetClinicToEdit(clinic);
        }

        public AddClinicView(Action<Clinic> addCallback, Action cancelCallback)
        {
            InitializeComponent();

			this.InitializeInternal(false, true);
			this.On<iOS>().SetUseSafeArea(true);

            ViewModel.AddCallback = addCallback;
            ViewModel.CancelCallback = cancelCallback;

            ClinicNameText.ReturnCommand = new Command(() => PhoneText.Focus());
            PhoneText.ReturnCommand = new Command(() => AddressText.Focus());
            AddressText.ReturnCommand = new Command(() => CityText.Focus());
            // City's return key opens the province picker instead of focusing a text field, and
            // closing the picker moves focus on to the postal code.
            CityText.ReturnCommand = provinces.TappedCommand;
            provinces.PickerDismissedCommand = new Command(() => PostalText.Focus());
            // Return on the last field runs the same command as the add button.
            PostalText.ReturnCommand = ViewModel.AddTappedCommand;
        }
    }
}
