/*
 * Holds the text strings for BenefitDetailsViewModel, which the ViewModelType override names as
 * the view model they belong to. Each public property carries the ViewResource attribute and reads
 * and writes its own private string field. Every setter hands that field by ref to the base
 * class's SetProperty rather than assigning it, so all writes take the same path. Every field
 * starts as an empty string, so a getter returns "" rather than null until a value is set.
 */
using System;
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.ViewModels;
using QuanoLin.Mobile.ViewModels.Coverage;

namespace QuanoLin.Mobile.ViewResources
{
    public class BenefitDetailsViewResources : SymeFen.Mobile.Core.ViewResources
    {
        /// <summary>
        /// This override is the one link between the strings and a view model; returning another
        /// type would attach the same strings to that view model instead.
        /// </summary>
        protected override Type ViewModelType => typeof(BenefitDetailsViewModel);

        # region Member Variables

        // Page: Button Tiles
        [ViewResource] public string ButtonSectionTitle { get => _ButtonSectionTitle; set => SetProperty(ref _ButtonSectionTitle, value); }
        /// <summary>
        /// These tile labels share their names with properties in BenefitsViewResources, but each
        /// class has its own fields, so setting one never changes the other.
        /// </summary>
        [ViewResource] public string CoInsuranceButton { get => _CoInsuranceButton; set => SetProperty(ref _CoInsuranceButton, value); }
        [ViewResource] public string DollarMaxButton { get => _DollarMaxButton; set => SetProperty(ref _DollarMaxButton, value); }
        [ViewResource] public string UnitMaxButton { get => _UnitMaxButton; set => SetProperty(ref _UnitMaxButton, value); }
        [ViewResource] public string CoverageHistoryButton { get => _CoverageHistoryButton; set => SetProperty(ref _CoverageHistoryButton, value); }

        /// <summary>
        /// These are labels for the coverage, status, effective date and expiry date values on the
        /// same page as the tiles.
        /// </summary>
        [ViewResource] public string CoverageLabel { get => _CoverageLabel; set => SetProperty(ref _CoverageLabel, value); }
        [ViewResource] public string StatusLabel { get => _StatusLabel; set => SetProperty(ref _StatusLabel, value); }
        [ViewResource] public string EffectiveDateLabel { get => _EffectiveDateLabel; set => SetProperty(ref _EffectiveDateLabel, value); }
        [ViewResource] public string ExpiryDateLabel { get => _ExpiryDateLabel; set => SetProperty(ref _ExpiryDateLabel, value); }

        /// <summary>
        /// These are second lines of text for the dollar and unit maximum tiles, set apart from the
        /// tile labels themselves.
        /// </summary>
        [ViewResource] public string DollarMaxButtonSubText { get => _DollarMaxButtonSubText; set => SetProperty(ref _DollarMaxButtonSubText, value); }
        [ViewResource] public string UnitMaxButtonSubText { get => _UnitMaxButtonSubText; set => SetProperty(ref _UnitMaxButtonSubText, value); }

        #endregion

        #region Members (Assigned)
        // Page: Button Tiles
        private string _ButtonSectionTitle = "";
        /// <summary>
        /// Each field is private and is used only by its matching property above.
        /// </summary>
        private string _CoInsuranceButton = "";
        private string _DollarMaxButton = "";
        private string _UnitMaxButton = "";
        private string _CoverageHistoryButton = "";

        private string _CoverageLabel = "";
        private string _StatusLabel = "";
        private string _EffectiveDateLabel = "";
        private string _ExpiryDateLabel = "";

        private string _DollarMaxButtonSubText = "";
        private string _UnitMaxButtonSubText = "";

        #endregion
    }
}
