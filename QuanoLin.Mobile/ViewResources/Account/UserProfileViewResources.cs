/*
 * Holds the bindable text strings for the user profile screen: picture options, labels for email,
 * password and security question, banking labels for transit, institution and account numbers, and
 * an edit label. It derives directly from the core ViewResources rather than from a profile
 * resources base, and ViewModelType pairs it with UserProfileViewModel. Each property is marked
 * ViewResource, is backed by a private field that starts as an empty string, and is written
 * through the base SetProperty.
 */
using SymeFen.Mobile.Core;
using System;

namespace QuanoLin.Mobile.ViewResources.Account
{
    public class UserProfileViewResources : SymeFen.Mobile.Core.ViewResources
    {
        protected override Type ViewModelType => typeof(ViewModels.Account.UserProfileViewModel);

        /// <summary>
        /// The picture strings are captions only; no picture data or choice handling lives in this
        /// class.
        /// </summary>
        private string _deletePictureText = "";
        [ViewResource]
        public string DeletePictureText
        {
            get { return _deletePictureText; }
            set { SetProperty(ref _deletePictureText, value); }
        }

        private string _useExistingPictureText = "";
        [ViewResource]
        public string UseExistingPictureText
        {
            get { return _useExistingPictureText; }
            set { SetProperty(ref _useExistingPictureText, value); }
        }

        private string _takePictureText = "";
        [ViewResource]
        public string TakePictureText
        {
            get { return _takePictureText; }
            set { SetProperty(ref _takePictureText, value); }
        }

        private string _optionsQuestion = "";
        [ViewResource]
        public string OptionsQuestion
        {
            get { return _optionsQuestion; }
            set { SetProperty(ref _optionsQuestion, value); }
        }

        /// <summary>
        /// From here on the backing fields are named in PascalCase, while the picture strings above
        /// use camelCase fields; the naming differs, but the property pattern is the same.
        /// </summary>
        private string _EmailText = "";
        [ViewResource]
        public string EmailText
        {
            get { return _EmailText; }
            set { SetProperty(ref _EmailText, value); }
        }

        private string _PasswordText = "";
        [ViewResource]
        public string PasswordText
        {
            get { return _PasswordText; }
            set { SetProperty(ref _PasswordText, value); }
        }

        private string _SecurityQuestionText = "";
        [ViewResource]
        public string SecurityQuestionText
        {
            get { return _SecurityQuestionText; }
            set { SetProperty(ref _SecurityQuestionText, value); }
        }

        /// <summary>
        /// BankingText and the three number labels after it hold label text only; this class holds
        /// no banking values.
        /// </summary>
        private string _BankingText = "";
        [ViewResource]
        public string BankingText
        {
            get { return _BankingText; }
            set { SetProperty(ref _BankingText, value); }
        }

        private string _TransitNumberText = "";
        [ViewResource]
        public string TransitNumberText
        {
            get { return _TransitNumberText; }
            set { SetProperty(ref _TransitNumberText, value); }
        }

        private string _InstitutionNumberText = "";
        [ViewResource]
        public string InstitutionNumberText
        {
            get { return _InstitutionNumberText; }
            set { SetProperty(ref _InstitutionNumberText, value); }
        }

        private string _AccountNumberText = "";
        [ViewResource]
        public string AccountNumberText
        {
            get { return _AccountNumberText; }
            set { SetProperty(ref _AccountNumberText, value); }
        }

        private string _EditText = "";
        [ViewResource]
        public string EditText
        {
            get { return _EditText; }
            set { SetProperty(ref _EditText, value); }
        }
    }
}
