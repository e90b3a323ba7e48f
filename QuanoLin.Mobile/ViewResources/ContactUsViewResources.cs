/*
 * Holds the contact-us view's text as nine [ViewResource] string properties tied to
 * ContactUsViewModel. Each wraps a private field that starts as an empty string and, in this
 * class, is written only through the inherited SetProperty. Labels and their values are kept in
 * separate properties, for example PhoneLabel alongside Phone, so either can be set without
 * touching the other.
 */
using System;
using QuanoLin.Mobile.ViewModels.Settings;
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.ViewModels;

namespace QuanoLin.Mobile.ViewResources
{
    public class ContactUsViewResources : SymeFen.Mobile.Core.ViewResources
    {
        /// <summary>
        /// Reports ContactUsViewModel as the view model type to the inherited code.
        /// </summary>
        protected override Type ViewModelType => typeof(ContactUsViewModel);

        #region properties
        string _ContactDetails = "";
        [ViewResource]
        public string ContactDetails
        {
            get => _ContactDetails;
            set => SetProperty(ref _ContactDetails, value);
        }

        string _HoursOperationLabel = "";
        [ViewResource]
        public string HoursOperationLabel
        {
            get => _HoursOperationLabel;
            set => SetProperty(ref _HoursOperationLabel, value);
        }

        /// <summary>
        /// Days and Time are independent strings; nothing here combines them with
        /// HoursOperationLabel.
        /// </summary>
        string _Days = "";
        [ViewResource]
        public string Days
        {
            get => _Days;
            set => SetProperty(ref _Days, value);
        }

        string _Time = "";
        [ViewResource]
        public string Time
        {
            get => _Time;
            set => SetProperty(ref _Time, value);
        }

        string _PhoneLabel = "";
        [ViewResource]
        public string PhoneLabel
        {
            get => _PhoneLabel;
            set => SetProperty(ref _PhoneLabel, value);
        }

        string _Phone = "";
        [ViewResource]
        public string Phone
        {
            get => _Phone;
            set => SetProperty(ref _Phone, value);
        }

        /// <summary>
        /// EmailLabel has no matching value property in this class, unlike PhoneLabel and Phone.
        /// </summary>
        string _EmailLabel = "";
        [ViewResource]
        public string EmailLabel
        {
            get => _EmailLabel;
            set => SetProperty(ref _EmailLabel, value);
        }

        string _FaqLabel = "";
        [ViewResource]
        public string FaqLabel
        {
            get => _FaqLabel;
            set => SetProperty(ref _FaqLabel, value);
        }

        string _AddressText = "";
        [ViewResource]
        public string AddressText
        {
            get => _AddressText;
            set => SetProperty(ref _AddressText, value);
        }
        #endregion
    }
}
