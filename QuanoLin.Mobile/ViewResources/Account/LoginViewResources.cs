/*
 * Supplies the display strings for LoginViewModel as fourteen string properties, each backed by a
 * private field initialised to an empty string. A getter returns its field unchanged; a setter
 * never assigns the field itself but passes it by reference, with the property's name as a
 * literal, to the inherited SetProperty. The entries are independent of one another: none is
 * computed from another, and nothing here chooses between alternatives such as WelcomeText and
 * WelcomeTextFirstTime. The class declares no constructor, so it is created through the default
 * parameterless one.
 */
using System;

using QuanoLin.Mobile.ViewModels.Account;

using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.Account
{
	public class LoginViewResources : SymeFen.Mobile.Core.ViewResources 
	{
        #region View type binding.
        protected override Type ViewModelType
        {
            get
            {
                // Returns the LoginViewModel Type rather than an instance; this is the class's
                // only reference to the view model.
                return typeof(QuanoLin.Mobile.ViewModels.Account.LoginViewModel);
            }
        }
        #endregion

        #region Constructors


        #endregion

        #region Class Properties

        /// <summary>
        /// LoginButton entry.
        /// </summary>
        [ViewResourceAttribute]
        public string LoginButton
        {
            get { return this._LoginButton; }
            set
            {
                this.SetProperty<String>(ref this._LoginButton, value, "LoginButton");
            }
        }
        private String _LoginButton = "";

        /// <summary>
        /// UsernameEntry entry.
        /// </summary>
        [ViewResourceAttribute]
        public string UsernameEntry
        {
            // UsernameEntry and PasswordEntry share their names with AuthenticateViewResources,
            // but each class has its own fields and values.
            get { return this._UsernameEntry; }
            set
            {
                this.SetProperty<String>(ref this._UsernameEntry, value, "UsernameEntry");
            }
        }
        private String _UsernameEntry = "";

        /// <summary>
        /// PasswordEntry entry.
        /// </summary>
        [ViewResourceAttribute]
        public string PasswordEntry
        {
            get { return this._PasswordEntry; }
            set
            {
                this.SetProperty<String>(ref this._PasswordEntry, value, "PasswordEntry");
            }
        }
        private String _PasswordEntry = "";

        /// <summary>
        /// RememberCheckBox entry.
        /// </summary>
        [ViewResourceAttribute]
        public string RememberCheckBox
        {
            get { return this._RememberCheckBox; }
            set
            {
                // RememberCheckBox holds text only; the class stores no checked state.
                this.SetProperty<String>(ref this._RememberCheckBox, value, "RememberCheckBox");
            }
        }
        private String _RememberCheckBox = "";

        /// <summary>
        /// ForgotPwdLink entry.
        /// </summary>
        [ViewResourceAttribute]
        public string ForgotPwdLink
        {
            get { return this._ForgotPwdLink; }
            set
            {
                // The link entries from ForgotPwdLink to ContactLink are seven separate strings;
                // setting one leaves the rest as they were.
                this.SetProperty<String>(ref this._ForgotPwdLink, value, "ForgotPwdLink");
            }
        }
        private String _ForgotPwdLink = "";

        /// <summary>
        /// NotMemberLink entry.
        /// </summary>
        [ViewResourceAttribute]
        public string NotMemberLink
        {
            get { return this._NotMemberLink; }
            set
            {
                this.SetProperty<String>(ref this._NotMemberLink, value, "NotMemberLink");
            }
        }
        private String _NotMemberLink = "";

        /// <summary>
        /// TermsLink entry.
        /// </summary>
        [ViewResourceAttribute]
        public string TermsLink
        {
            get { return this._TermsLink; }
            set
            {
                // TermsLink is stored text only; no link target is held in this class.
                this.SetProperty<String>(ref this._TermsLink, value, "TermsLink");
            }
        }
        private String _TermsLink = "";

        /// <summary>
        /// FrenchLink entry.
        /// </summary>
        [ViewResourceAttribute]
        public string FrenchLink
        {
            get { return this._FrenchLink; }
            set
            {
                // FrenchLink is stored like every other link; this class keeps no language setting
                // of its own.
                this.SetProperty<String>(ref this._FrenchLink, value, "FrenchLink");
            }
        }
        private String _FrenchLink = "";

        /// <summary>
        /// FaqLink entry.
        /// </summary>
        [ViewResourceAttribute]
        public string FaqLink
        {
            get { return this._FaqLink; }
            set
            {
                this.SetProperty<String>(ref this._FaqLink, value, "FaqLink");
            }
        }
        private String _FaqLink = "";

        /// <summary>
        /// AboutLink entry.
        /// </summary>
        [ViewResourceAttribute]
        public string AboutLink
        {
            get { return this._AboutLink; }
            set
            {
                this.SetProperty<String>(ref this._AboutLink, value, "AboutLink");
            }
        }
        private String _AboutLink = "";

        /// <summary>
        /// ContactLink entry.
        /// </summary>
        [ViewResourceAttribute]
        public string ContactLink
        {
            get { return this._ContactLink; }
            set
            {
                this.SetProperty<String>(ref this._ContactLink, value, "ContactLink");
            }
        }
        private String _ContactLink = "";

        /// <summary>
        /// WelcomeText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string WelcomeText
        {
            get { return this._WelcomeText; }
            set
            {
                this.SetProperty<String>(ref this._WelcomeText, value, "WelcomeText");
            }
        }
        private String _WelcomeText = "";

        /// <summary>
        /// WelcomeTextFirstTime entry.
        /// </summary>
        [ViewResourceAttribute]
        public string WelcomeTextFirstTime
        {
            get { return this._WelcomeTextFirstTime; }
            set
            {
                // The longest literal here; it must still match WelcomeTextFirstTime character for
                // character.
                this.SetProperty<String>(ref this._WelcomeTextFirstTime, value, "WelcomeTextFirstTime");
            }
        }
        private String _WelcomeTextFirstTime = "";

        /// <summary>
        /// VersionLabel carries the same attribute as the documented entries even though it has no
        /// summary; the attribute, not the summary, is what marks it like the rest.
        /// </summary>
        [ViewResourceAttribute]
        public String VersionLabel
        {
            get { return this._VersionLabel; }
            set
            {
                // Written through SetProperty like the rest; the class builds no version text
                // itself.
                this.SetProperty<String>(ref this._VersionLabel, value, "VersionLabel");
            }
        }
        /// <summary>
        /// Empty until set, as with every other field in the class.
        /// </summary>
        private String _VersionLabel = "";
        #endregion
    }
}
