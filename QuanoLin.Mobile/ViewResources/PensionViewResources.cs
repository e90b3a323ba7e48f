/*
 * Holds the pension view's text as eighteen [ViewResource] string properties tied to
 * PensionViewModel through the ViewModelType override. Each property wraps a private field that
 * starts as an empty string, so a getter read before any assignment returns an empty string rather
 * than null. Every setter passes its field by reference to the inherited SetProperty instead of
 * assigning it directly. The class only stores these strings; it formats, combines or validates
 * none of them.
 */
using System;
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.ViewModels.Coverage;
using QuanoLin.Mobile.ViewModels;

namespace QuanoLin.Mobile.ViewResources
{
    public class PensionViewResources : SymeFen.Mobile.Core.ViewResources
    {
        /// <summary>
        /// Reports PensionViewModel as the view model type seen by the inherited code.
        /// </summary>
        protected override Type ViewModelType => typeof(PensionViewModel);

        #region properties

        string _PersonalSummaryText = "";
        [ViewResource]
        public string PersonalSummaryText
        {
            get => _PersonalSummaryText;
            // Writing through SetProperty rather than assigning _PersonalSummaryText keeps this
            // setter in line with every other property here and with whatever the base method does
            // on assignment.
            set => SetProperty(ref _PersonalSummaryText, value);
        }

        string _PersonalSummarySubHeading = "";
        [ViewResource]
        public string PersonalSummarySubHeading
        {
            get => _PersonalSummarySubHeading;
            set => SetProperty(ref _PersonalSummarySubHeading, value);
        }

        string _YouWereBornOnText = "";
        [ViewResource]
        public string YouWereBornOnText
        {
            get => _YouWereBornOnText;
            set => SetProperty(ref _YouWereBornOnText, value);
        }

        string _SpouseInformationText = "";
        [ViewResource]
        public string SpouseInformationText
        {
            get => _SpouseInformationText;
            set => SetProperty(ref _SpouseInformationText, value);
        }

        string _YouJoinedTheUnionOnText = "";
        [ViewResource]
        public string YouJoinedTheUnionOnText
        {
            get => _YouJoinedTheUnionOnText;
            set => SetProperty(ref _YouJoinedTheUnionOnText, value);
        }

        string _PensionSummaryText = "";
        [ViewResource]
        public string PensionSummaryText
        {
            get => _PensionSummaryText;
            set => SetProperty(ref _PensionSummaryText, value);
        }

        /// <summary>
        /// Shares its name with HomeViewResources.TotalPensionContributionText but has its own
        /// field, so the two classes hold separate values.
        /// </summary>
        string _TotalPensionContributionText = "";
        [ViewResource]
        public string TotalPensionContributionText
        {
            get => _TotalPensionContributionText;
            set => SetProperty(ref _TotalPensionContributionText, value);
        }

        /// <summary>
        /// TotalHoursEnaredText is the public member name other code sees; renaming it changes the
        /// name every reference to it must use.
        /// </summary>
        string _TotalHoursEnaredText = "";
        [ViewResource]
        public string TotalHoursEnaredText
        {
            get => _TotalHoursEnaredText;
            set => SetProperty(ref _TotalHoursEnaredText, value);
        }

        string _ViewBeneficiariesButtonText = "";
        [ViewResource]
        public string ViewBeneficiariesButtonText
        {
            get => _ViewBeneficiariesButtonText;
            set => SetProperty(ref _ViewBeneficiariesButtonText, value);
        }

        string _ViewStatementsButtonText = "";
        [ViewResource]
        public string ViewStatementsButtonText
        {
            get => _ViewStatementsButtonText;
            set => SetProperty(ref _ViewStatementsButtonText, value);
        }

        string _PensionFootNote = "";
        [ViewResource]
        public string PensionFootNote
        {
            get => _PensionFootNote;
            set => SetProperty(ref _PensionFootNote, value);
        }

        string _PensionLegalTermsText = "";
        [ViewResource]
        public string PensionLegalTermsText
        {
            get => _PensionLegalTermsText;
            set => SetProperty(ref _PensionLegalTermsText, value);
        }

        string _PensionCalculatorText = "";
        [ViewResource]
        public string PensionCalculatorText
        {
            get => _PensionCalculatorText;
            set => SetProperty(ref _PensionCalculatorText, value);
        }

        /// <summary>
        /// PensionCalculatorNote is a distinct string; it is not derived from PensionCalculatorText
        /// or PensionFootNote.
        /// </summary>
        string _PensionCalculatorNote = "";
        [ViewResource]
        public string PensionCalculatorNote
        {
            get => _PensionCalculatorNote;
            set => SetProperty(ref _PensionCalculatorNote, value);
        }
        
        string _PensionStatementText = "";
        [ViewResource]
        public string PensionStatementText
        {
            get => _PensionStatementText;
            set => SetProperty(ref _PensionStatementText, value);
        }

        /// <summary>
        /// RelationShipText, BirthdateText and SplitText are independent strings; nothing here
        /// joins them into one line or row.
        /// </summary>
        string _RelationShipText = "";
        [ViewResource]
        public string RelationShipText
        {
            get => _RelationShipText;
            set => SetProperty(ref _RelationShipText, value);
        }

        string _BirthdateText = "";
        [ViewResource]
        public string BirthdateText
        {
            get => _BirthdateText;
            set => SetProperty(ref _BirthdateText, value);
        }

        string _SplitText = "";
        [ViewResource]
        public string SplitText
        {
            get => _SplitText;
            set => SetProperty(ref _SplitText, value);
        }


        #endregion
    }
}
