/*
 * Supplies the display strings for AuthenticateViewModel as five string properties whose fields
 * start empty, each write passing through the inherited SetProperty with the property's name.
 * UsernameEntry and PasswordEntry repeat names from LoginViewResources, but both classes derive
 * directly from SymeFen.Mobile.Core.ViewResources, so each holds its own values.
 */
using System;

using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.Account
{
	public class AuthenticateViewResources : SymeFen.Mobile.Core.ViewResources
	{
        #region View type binding.
        protected override Type ViewModelType
        {
            get
            {
                // The one link from this class to AuthenticateViewModel; the Type object is
                // returned, not an instance.
                return typeof(QuanoLin.Mobile.ViewModels.Account.AuthenticateViewModel);
            }
        }
        #endregion

        #region Constructors

        #endregion

        #region Class Properties

        /// <summary>
        /// LoginButtonText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string LoginButtonText
        {
            get { return this._LoginButtonText; }
            set
            {
                this.SetProperty<String>(ref this._LoginButtonText, value, "LoginButtonText");
            }
        }
        private String _LoginButtonText = "";

        /// <summary>
        /// SessionExpiredMessage entry.
        /// </summary>
        [ViewResourceAttribute]
        public string SessionExpiredMessage
        {
            get { return this._SessionExpiredMessage; }
            set
            {
                // SessionExpiredMessage is a plain stored string; the class does not decide when
                // it is shown.
                this.SetProperty<String>(ref this._SessionExpiredMessage, value, "SessionExpiredMessage");
            }
        }
        private String _SessionExpiredMessage = "";

        /// <summary>
        /// UsernameEntry entry.
        /// </summary>
        [ViewResourceAttribute]
        public string UsernameEntry
        {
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
		/// HelpText entry.
		/// </summary>
		[ViewResourceAttribute]
		public string HelpText
		{
			get { return this._HelpText; }
			set
			{
				// HelpText is declared here separately; this class does not derive from
				// UpdateProfileViewResources, whose HelpText is a different property.
				this.SetProperty<String>(ref this._HelpText, value, "HelpText");
			}
		}
        /// <summary>
        /// Starts empty like the other four fields.
        /// </summary>
        private String _HelpText = "";
        #endregion
    }
}
