/*
 * Supplies the tab strings for CoverageHomeViewModel. Each of the four properties wraps a
 * lower-case private field that starts as "" and is written through SetProperty.
 */
using System;
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.ViewModels;
using QuanoLin.Mobile.ViewModels.Coverage;

namespace QuanoLin.Mobile.ViewResources
{
    public class CoverageHomeViewResources : SymeFen.Mobile.Core.ViewResources
    {
        protected override Type ViewModelType => typeof(CoverageHomeViewModel);

        #region Member Variables

        /// <summary>
        /// There is one property for each tab label, each with its own field.
        /// </summary>
        [ViewResource] public string SummaryTabText { get => _summaryTabText; set => SetProperty(ref _summaryTabText, value); }
        [ViewResource] public string BenefitsTabText { get => _benefitsTabText; set => SetProperty(ref _benefitsTabText, value); }
        [ViewResource] public string HCSATabText { get => _hcsaTabText; set => SetProperty(ref _hcsaTabText, value); }
        [ViewResource] public string PensionTabText { get => _pensionTabText; set => SetProperty(ref _pensionTabText, value); }

        #endregion

        #region Members (Assigned)
        /// <summary>
        /// These fields use lower-case names, unlike most other classes here, but they are handled
        /// the same way.
        /// </summary>
        private string _summaryTabText = "";
        private string _benefitsTabText = "";
        private string _hcsaTabText = "";
        private string _pensionTabText = "";
        #endregion
    }
}
