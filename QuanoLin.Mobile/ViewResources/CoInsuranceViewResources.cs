/*
 * Links CoInsuranceViewModel to the base resource handling without declaring any strings of its
 * own.
 */
using System;
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.ViewModels;
using QuanoLin.Mobile.ViewModels.Coverage;

namespace QuanoLin.Mobile.ViewResources
{
    public class CoInsuranceViewResources : SymeFen.Mobile.Core.ViewResources
    {
        /// <summary>
        /// This is the only member.
        /// </summary>
        protected override Type ViewModelType => typeof(CoInsuranceViewModel);
        #region Member Variables

        //No member variables or assigned members
        #endregion
    }
}
