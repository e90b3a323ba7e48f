/*
 * Holds the strings for CoverageHistoryViewModel as ViewResource properties. Each one is backed by
 * a private field that starts as "" and changes only through SetProperty.
 */
using System;
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.ViewModels;
using QuanoLin.Mobile.ViewModels.Coverage;

namespace QuanoLin.Mobile.ViewResources
{
    public class CoverageHistoryViewResources : SymeFen.Mobile.Core.ViewResources
    {
        /// <summary>
        /// This returns the view model type that these strings belong to.
        /// </summary>
        protected override Type ViewModelType => typeof(CoverageHistoryViewModel);

        #region Member Variables

        [ViewResource] public string HeaderMessage { get => _HeaderMessage; set => SetProperty(ref _HeaderMessage, value); }
        [ViewResource] public string CoverageLabel { get => _CoverageLabel; set => SetProperty(ref _CoverageLabel, value); }
        [ViewResource] public string StatusLabel { get => _StatusLabel; set => SetProperty(ref _StatusLabel, value); }
        [ViewResource] public string EffectiveDateLabel { get => _EffectiveDateLabel; set => SetProperty(ref _EffectiveDateLabel, value); }
        [ViewResource] public string ExpiryDateLabel { get => _ExpiryDateLabel; set => SetProperty(ref _ExpiryDateLabel, value); }
        /// <summary>
        /// BenefitDeclinedLabel is the one string here that the benefits classes do not also
        /// declare.
        /// </summary>
        [ViewResource] public string BenefitDeclinedLabel { get => _BenefitDeclinedLabel; set => SetProperty(ref _BenefitDeclinedLabel, value); }

        #endregion

        #region Members (Assigned)
        /// <summary>
        /// None of these fields is shared with the classes that declare labels with the same names.
        /// </summary>
        private string _HeaderMessage = "";
        private string _CoverageLabel = "";
        private string _StatusLabel = "";
        private string _EffectiveDateLabel = "";
        private string _ExpiryDateLabel = "";
        private string _BenefitDeclinedLabel = "";
        #endregion
    }
}
