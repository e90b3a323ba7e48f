/*
 * Supplies the display strings for UpdateEmailViewModel, adding NewEmailText and ConfirmEmailText
 * to the HelpText and CurrentPasswordText inherited from UpdateProfileViewResources. Both new
 * entries store a field that starts empty and pass writes to SetProperty with their own name.
 */
using System;

using QuanoLin.Mobile.ViewModels.Account;

using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.Account
{
	public class UpdateEmailViewResources : UpdateProfileViewResources
	{
        #region View type binding.
        protected override Type ViewModelType
        {
            get
            {
                return typeof(QuanoLin.Mobile.ViewModels.Account.UpdateEmailViewModel);
            }
        }
        #endregion

        #region Constructors

        #endregion

        #region Class Properties

        /// <summary>
        /// NewEmailText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string NewEmailText
        {
            get { return this._NewEmailText; }
            set
            {
                this.SetProperty<String>(ref this._NewEmailText, value, "NewEmailText");
            }
        }
        private String _NewEmailText = "";

        /// <summary>
        /// ConfirmEmailText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string ConfirmEmailText
        {
            // ConfirmEmailText is a separate field from NewEmailText; the class does not compare
            // the two.
            get { return this._ConfirmEmailText; }
            set
            {
                this.SetProperty<String>(ref this._ConfirmEmailText, value, "ConfirmEmailText");
            }
        }
        /// <summary>
        /// Empty until a value is set through the property.
        /// </summary>
        private String _ConfirmEmailText = "";
        #endregion
    }
}
