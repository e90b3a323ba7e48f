/*
 * Holds the on-screen strings for AcceptTermsViewModel, which its ViewModelType override names, as
 * three string properties whose private fields start empty. Reads return the field as is, and each
 * write goes to the inherited SetProperty.
 */
using System;

using QuanoLin.Mobile.ViewModels.Account;

using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.Account
{
	public class AcceptTermsViewResources : SymeFen.Mobile.Core.ViewResources
	{
        #region View type binding.
        protected override Type ViewModelType
        {
            get
            {
                return typeof(QuanoLin.Mobile.ViewModels.Account.AcceptTermsViewModel);
            }
        }
        #endregion

        #region Constructors

        #endregion

        #region Class Properties

        [ViewResourceAttribute]
		public string AcceptSwitch
		{
			get { return this._AcceptSwitch; }
			set
			{
				// The field goes by ref, so SetProperty makes the write; the literal must stay
				// equal to the property name.
				this.SetProperty<String>(ref this._AcceptSwitch, value, "AcceptSwitch");
			}
		}
		/// <summary>
		/// Starts as an empty string, so the getter returns empty rather than null before any set.
		/// </summary>
		private String _AcceptSwitch = "";

        /// <summary>
        /// DoneButton entry.
        /// </summary>
        [ViewResourceAttribute]
        public string DoneButton
        {
            get { return this._DoneButton; }
            set
            {
                this.SetProperty<String>(ref this._DoneButton, value, "DoneButton");
            }
        }
        private String _DoneButton = "";

        /// <summary>
        /// CancelButton entry.
        /// </summary>
        [ViewResourceAttribute]
        public string CancelButton
        {
            get { return this._CancelButton; }
            set
            {
                this.SetProperty<String>(ref this._CancelButton, value, "CancelButton");
            }
        }
        private String _CancelButton = "";
        #endregion
    }
}
