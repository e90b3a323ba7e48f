/*
 * Supplies the display strings for UpdatePasswordViewModel, adding NewPasswordText and
 * ConfirmPasswordText to the HelpText and CurrentPasswordText inherited from
 * UpdateProfileViewResources.
 */
using System;

using QuanoLin.Mobile.ViewModels.Account;

using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.Account
{
	public class UpdatePasswordViewResources : UpdateProfileViewResources
	{
        #region View type binding.
        protected override Type ViewModelType
        {
            get
            {
                // Names UpdatePasswordViewModel as a Type; the base class it extends does not
                // override this member.
                return typeof(QuanoLin.Mobile.ViewModels.Account.UpdatePasswordViewModel);
            }
        }
        #endregion

        #region Constructors

        #endregion

        #region Class Properties

        /// <summary>
        /// NewPasswordText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string NewPasswordText
        {
            // These entries share names with ActivationViewResources, but that class has a
            // different base, so the values are held apart.
            get { return this._NewPasswordText; }
            set
            {
                this.SetProperty<String>(ref this._NewPasswordText, value, "NewPasswordText");
            }
        }
        private String _NewPasswordText = "";

        /// <summary>
        /// ConfirmPasswordText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string ConfirmPasswordText
        {
            get { return this._ConfirmPasswordText; }
            set
            {
                this.SetProperty<String>(ref this._ConfirmPasswordText, value, "ConfirmPasswordText");
            }
        }
		/// <summary>
		/// Like every field in the update resource classes, starts as an empty string.
		/// </summary>
		private String _ConfirmPasswordText = "";

        #endregion
    }
}
