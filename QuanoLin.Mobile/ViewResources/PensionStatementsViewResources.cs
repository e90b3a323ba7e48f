/*
 * Ties PensionStatementsViewModel to the base resource class and declares no strings of its own.
 */
using System;
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.ViewModels;
using QuanoLin.Mobile.ViewModels.Coverage;

namespace QuanoLin.Mobile.ViewResources
{
    public class PensionStatementsViewResources : SymeFen.Mobile.Core.ViewResources
    {
        /// <summary>
        /// This override is the only member.
        /// </summary>
        protected override Type ViewModelType => typeof(PensionStatementsViewModel);
 
        #region Member Variables

        //No member variables or assigned members
        #endregion
        
    }
}
