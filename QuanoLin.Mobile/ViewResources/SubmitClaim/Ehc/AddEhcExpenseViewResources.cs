/*
 * Supplies the display strings for AddEhcExpenseViewModel by extending AddExpenseViewResources
 * with three further string entries. Each keeps a private field that starts empty and hands
 * writes, with the property's name, to the inherited SetProperty.
 */
using System;

using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim.Ehc
{
	public class AddEhcExpenseViewResources : AddExpenseViewResources
	{
        #region View type binding.
        protected override Type ViewModelType
        {
            get
            {
                return typeof(QuanoLin.Mobile.ViewModels.SubmitClaim.Ehc.AddEhcExpenseViewModel);
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Adds no setup; the three fields are already empty strings when this runs.
        /// </summary>
        public AddEhcExpenseViewResources()
        {

        }
        #endregion

        #region Class Properties
        /// <summary>
        /// ExpenseTypeText has no summary but carries the same attribute as the documented entries
        /// below.
        /// </summary>
        [ViewResourceAttribute]
        public String ExpenseTypeText
        {
            get { return _ExpenseTypeText; }
            set
            {
                this.SetProperty<String>(ref _ExpenseTypeText, value, "ExpenseTypeText");
            }
        }
        private String _ExpenseTypeText = "";

        /// <summary>
        /// ExpenseTypeEmptyText entry.
        /// </summary>
        [ViewResourceAttribute]
        public String ExpenseTypeEmptyText
        {
            get { return this._ExpenseTypeEmptyText; }
            set
            {
                // ExpenseTypeEmptyText is an ordinary stored string; nothing here substitutes it
                // when ExpenseTypeText is empty.
                this.SetProperty<String>(ref this._ExpenseTypeEmptyText, value, "ExpenseTypeEmptyText");
            }
        }
        private String _ExpenseTypeEmptyText = "";

        /// <summary>
        /// SubmittedAmountText entry.
        /// </summary>
        [ViewResourceAttribute]
        public String SubmittedAmountText
        {
            get { return this._SubmittedAmountText; }
            set
            {
                this.SetProperty<String>(ref this._SubmittedAmountText, value, "SubmittedAmountText");
            }
        }
        private String _SubmittedAmountText = "";
        #endregion
    }
}
