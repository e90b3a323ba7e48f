/*
 * Ties the entries of ExpensesViewResources to EhcExpensesViewModel through a ViewModelType
 * override, adding no entries of its own.
 */
using System;

using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim.Ehc
{
	public class EhcExpensesViewResources : ExpensesViewResources
	{
        #region View type binding.
        protected override Type ViewModelType
        {
            get
            {
                return typeof(QuanoLin.Mobile.ViewModels.SubmitClaim.Ehc.EhcExpensesViewModel);
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Empty constructor; the class has no fields for it to set up.
        /// </summary>
        public EhcExpensesViewResources()
        {

        }
        #endregion

        #region Class Properties

        #endregion
    }
}
