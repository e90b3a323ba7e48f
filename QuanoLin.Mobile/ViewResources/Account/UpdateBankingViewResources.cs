/*
 * Supplies the display strings for UpdateBankingViewModel by extending UpdateProfileViewResources,
 * so HelpText and CurrentPasswordText come from that base and this class adds three more entries.
 * Each added property keeps a private field starting empty and routes writes through SetProperty
 * with its own name.
 */
using System;

using QuanoLin.Mobile.ViewModels.Account;

using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.Account
{
	public class UpdateBankingViewResources : UpdateProfileViewResources
	{
        #region View type binding.
        protected override Type ViewModelType
        {
            get
            {
                // Overrides the view model Type for this subclass; the abstract base it extends
                // does not override it.
                return typeof(QuanoLin.Mobile.ViewModels.Account.UpdateBankingViewModel);
            }
        }
        #endregion

        #region Constructors

        #endregion

        #region Class Properties

        /// <summary>
        /// TransitNumberText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string TransitNumberText
        {
            // TransitNumberText, InstitutionNumberText and AccountNumberText are text entries
            // typed string; no numeric data is kept in this class.
            get { return this._TransitNumberText; }
            set
            {
                this.SetProperty<String>(ref this._TransitNumberText, value, "TransitNumberText");
            }
        }
        private String _TransitNumberText = "";

        /// <summary>
        /// InstitutionNumberText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string InstitutionNumberText
        {
            get { return this._InstitutionNumberText; }
            set
            {
                this.SetProperty<String>(ref this._InstitutionNumberText, value, "InstitutionNumberText");
            }
        }
        private String _InstitutionNumberText = "";

        /// <summary>
        /// AccountNumberText entry.
        /// </summary>
        [ViewResourceAttribute]
        public string AccountNumberText
        {
            get { return this._AccountNumberText; }
            set
            {
                this.SetProperty<String>(ref this._AccountNumberText, value, "AccountNumberText");
            }
        }
		/// <summary>
		/// Empty until set, like the inherited fields in UpdateProfileViewResources.
		/// </summary>
		private String _AccountNumberText = "";
		#endregion
	}
}
