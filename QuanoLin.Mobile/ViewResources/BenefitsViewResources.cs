/*
 * Keeps the text strings for BenefitsViewModel as ViewResource properties. Each property passes
 * its private field by ref to the base SetProperty when set. Every field starts as "", so the
 * strings are never null before they are loaded. Several names repeat those in
 * BenefitDetailsViewResources, but the two classes have no fields in common.
 */
using System;
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.ViewModels;
using QuanoLin.Mobile.ViewModels.Coverage;

namespace QuanoLin.Mobile.ViewResources
{
    public class BenefitsViewResources : SymeFen.Mobile.Core.ViewResources
    {
        /// <summary>
        /// The strings are bound to the type returned here, so this must stay BenefitsViewModel for
        /// them to reach that view model.
        /// </summary>
        protected override Type ViewModelType => typeof(BenefitsViewModel);

        #region Member Variables

        // Page: Benefits
        [ViewResource] public string MemberLabel { get => _MemberLabel; set => SetProperty(ref _MemberLabel, value); }
        /// <summary>
        /// The helper text goes with MemberLabel, and each is set on its own.
        /// </summary>
        [ViewResource] public string MemberHelperText { get => _MemberHelperText; set => SetProperty(ref _MemberHelperText, value); }
        [ViewResource] public string CoverageLabel { get => _CoverageLabel; set => SetProperty(ref _CoverageLabel, value); }
        [ViewResource] public string StatusLabel { get => _StatusLabel; set => SetProperty(ref _StatusLabel, value); }
        [ViewResource] public string EffectiveDateLabel { get => _EffectiveDateLabel; set => SetProperty(ref _EffectiveDateLabel, value); }
        [ViewResource] public string ExpiryDateLabel { get => _ExpiryDateLabel; set => SetProperty(ref _ExpiryDateLabel, value); }
        /// <summary>
        /// These four button labels have the same names as the tiles in BenefitDetailsViewResources
        /// and are filled separately for this class.
        /// </summary>
        [ViewResource] public string CoInsuranceButton { get => _CoInsuranceButton; set => SetProperty(ref _CoInsuranceButton, value); }
        [ViewResource] public string DollarMaxButton { get => _DollarMaxButton; set => SetProperty(ref _DollarMaxButton, value); }
        [ViewResource] public string UnitMaxButton { get => _UnitMaxButton; set => SetProperty(ref _UnitMaxButton, value); }
        [ViewResource] public string CoverageHistoryButton { get => _CoverageHistoryButton; set => SetProperty(ref _CoverageHistoryButton, value); }
        /// <summary>
        /// The header strings come last among the properties, but their order here has no effect on
        /// how they are read or set.
        /// </summary>
        [ViewResource] public string HeaderMessage { get => _HeaderMessage; set => SetProperty(ref _HeaderMessage, value); }
        [ViewResource] public string BenefitsHeader { get => _BenefitsHeader; set => SetProperty(ref _BenefitsHeader, value); }

        #endregion

        #region Members (Assigned)
        /// <summary>
        /// Every field starts as an empty string, so a page that reads a label before it is set
        /// shows nothing rather than failing on null.
        /// </summary>
        private string _MemberLabel = "";
        private string _MemberHelperText = "";
        private string _CoverageLabel = "";
        private string _StatusLabel = "";
        private string _EffectiveDateLabel = "";
        private string _ExpiryDateLabel = "";
        private string _CoInsuranceButton = "";
        private string _DollarMaxButton = "";
        private string _UnitMaxButton = "";
        private string _CoverageHistoryButton = "";
        private string _HeaderMessage = "";
        private string _BenefitsHeader = "";

        #endregion
    }
}
