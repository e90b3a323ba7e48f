/*
 * Supplies nine strings for ClaimDetailsViewModel, each exposed as a public read-write property
 * carrying the ViewResource attribute. Reads come straight from a private backing field. Writes go
 * through the base class's SetProperty, which receives the field by reference, the new value and
 * the property's name. The backing fields start as empty strings, so every property yields ""
 * until something assigns it. Several names, such as PrimaryRelationshipCategoryText, also appear
 * on the receipt and claim-line resource classes. Each class keeps its own field, so a value set
 * on one instance is not seen by another.
 */
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.ViewModels;

namespace QuanoLin.Mobile.ViewResources
{
    public class ClaimDetailsViewResources : SymeFen.Mobile.Core.ViewResources
    {
        /// <summary>
        /// Ties these strings to ClaimDetailsViewModel, which resolves through the
        /// QuanoLin.Mobile.ViewModels import above.
        /// </summary>
        protected override System.Type ViewModelType { get { return typeof(ClaimDetailsViewModel); } }
        #region ClaimDetailsViewModel

        [ViewResource]
        public string ExplainationOfBenefitsButtonLabel
        {
            get { return _ExplainationOfBenefitsButtonLabel; }
            // The name is passed as a string literal rather than through nameof, so renaming this
            // property leaves the literal as it was unless it is edited as well. Every setter in
            // this class follows the same pattern.
            set { SetProperty<string>(ref _ExplainationOfBenefitsButtonLabel, value, "ExplainationOfBenefitsButtonLabel"); }
        }
        #endregion // ClaimDetailsViewModel

        #region ClaimDetailsViewModel

        [ViewResource]
        public string PayeeTypeText
        {
            get { return _PayeeTypeText; }
            set { SetProperty<string>(ref _PayeeTypeText, value, "PayeeTypeText"); }
        }
        #endregion // ClaimDetailsViewModel

        #region ClaimDetailsViewModel

        [ViewResource]
        public string PrimaryRelationshipCategoryText
        {
            get { return _PrimaryRelationshipCategoryText; }
            set { SetProperty<string>(ref _PrimaryRelationshipCategoryText, value, "PrimaryRelationshipCategoryText"); }
        }
        #endregion // ClaimDetailsViewModel

        #region ClaimDetailsViewModel

        [ViewResource]
        public string ClaimLinesListHeaderText
        {
            get { return _ClaimLinesListHeaderText; }
            set { SetProperty<string>(ref _ClaimLinesListHeaderText, value, "ClaimLinesListHeaderText"); }
        }
        #endregion // ClaimDetailsViewModel

        #region ClaimDetailsViewModel

        [ViewResource]
        public string ServiceDescriptionText
        {
            get { return _ServiceDescriptionText; }
            set { SetProperty<string>(ref _ServiceDescriptionText, value, "ServiceDescriptionText"); }
        }
        #endregion // ClaimDetailsViewModel

        #region ClaimDetailsViewModel

        [ViewResource]
        public string ProcessDateText
        {
            get { return _ProcessDateText; }
            set { SetProperty<string>(ref _ProcessDateText, value, "ProcessDateText"); }
        }
        #endregion // ClaimDetailsViewModel

        #region ClaimDetailsViewModel

        [ViewResource]
        public string ServiceDateText
        {
            get { return _ServiceDateText; }
            set { SetProperty<string>(ref _ServiceDateText, value, "ServiceDateText"); }
        }
        #endregion // ClaimDetailsViewModel

        #region ClaimDetailsViewModel

        [ViewResource]
        public string SubmittedAmountText
        {
            get { return _SubmittedAmountText; }
            set { SetProperty<string>(ref _SubmittedAmountText, value, "SubmittedAmountText"); }
        }
        #endregion // ClaimDetailsViewModel

        #region ClaimDetailsViewModel

        [ViewResource]
        public string PaidAmountText
        {
            get { return _PaidAmountText; }
            set { SetProperty<string>(ref _PaidAmountText, value, "PaidAmountText"); }
        }
        #endregion // ClaimDetailsViewModel

        /// <summary>
        /// The fields are listed in the same order as the properties above. Each begins as "", so
        /// an unassigned resource reads as empty.
        /// </summary>
        string _ExplainationOfBenefitsButtonLabel = "";
        string _PayeeTypeText = "";
        string _PrimaryRelationshipCategoryText = "";
        string _ClaimLinesListHeaderText = "";
        string _ServiceDescriptionText = "";
        string _ProcessDateText = "";
        string _ServiceDateText = "";
        string _SubmittedAmountText = "";
        string _PaidAmountText = "";
    }
}
