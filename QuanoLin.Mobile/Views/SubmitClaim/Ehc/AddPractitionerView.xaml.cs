/*
 * Shows a form for entering a practitioner and clinic. It passes the caller's add and cancel
 * actions to the view model and chains each entry's return key to the next field, so the keyboard
 * steps through the form in order. The clinic-taking constructor runs the basic one first, then
 * loads that clinic for editing.
 */
using QuanoLin.Data.Models;
using QuanoLin.Mobile.Behaviours;
using QuanoLin.Mobile.ViewModels.SubmitClaim.Ehc;
using SymeFen.Mobile.Controls;
using System;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim.Ehc
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddPractitionerView : AddPractitionerViewXaml
    {
        /// <summary>
        /// The chained constructor runs first, so the callbacks and field chaining are in place
        /// before the clinic is loaded into the view model.
        /// </summary>
        public AddPractitionerView(Clinic clinic, Action<Clinic> addCallback, Action cancelCallback) : this(addCallback, cancelCallback)
        {
            ViewModel.SetClinicToEdit(clinic);
        }

        public AddPractitionerView(Action<Clinic> addCallback, Action cancelCallback)
        {
            InitializeComponent();

            this.InitializeInternal(false, true);

            On<iOS>().SetUseSafeArea(true);

            ViewModel.AddCallback = addCallback;
            ViewModel.CancelCallback = cancelCallback;

            FirstNameText.ReturnCommand = new Command(() =>
            {
                LastNameText.Focus();
            });

            LastNameText.ReturnCommand = new Command(() =>
            {
                RegistrationNumberText.Focus();
            });

            RegistrationNumberText.ReturnCommand = new Command(() =>
            {
                ClinicNameText.Focus();
            });

            ClinicNameText.ReturnCommand = new Command(() =>
            {
                PhoneText.Focus();
            });

            PhoneText.ReturnCommand = new Command(() =>
            {
                AddressText.Focus();
            });

            AddressText.ReturnCommand = new Command(() =>
            {
                CityText.Focus();
            });

            // From City, return opens the province picker instead of focusing a text field;
            // closing the picker then moves focus to the postal code.
            CityText.ReturnCommand = provinces.TappedCommand;

            provinces.PickerDismissedCommand = new Command(() =>
            {
                PostalText.Focus();
            });

            // Return on the last field submits through the view model's add command.
            PostalText.ReturnCommand = ViewModel.AddTappedCommand;
        }
    }
}
