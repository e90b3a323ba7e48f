/*
 * Holds the labels for the claim lines view of a claim confirmation. These are reason code,
 * procedure description and code, DINText, a run of amount labels for submitted, total paid, plan
 * paid, COB and HCSA amounts, and a cell label. The class is paired with
 * ClaimConfirmationClaimLinesViewModel. It derives from SubmitClaimViewResources rather than
 * ClaimConfirmationBaseViewResources, so it does not carry the confirmation section and button
 * labels.
 */
using System;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim
{
    public class ClaimConfirmationClaimLinesViewResources : SubmitClaimViewResources
    {
        protected override Type ViewModelType => typeof(ViewModels.SubmitClaim.ClaimConfirmationClaimLinesViewModel);

        string _ReasonCodeText = "";

        [ViewResource]
        public string ReasonCodeText
        {
            get { return _ReasonCodeText; }
            set { this.SetProperty(ref _ReasonCodeText, value); }
        }

        string _ProcedureDescriptionText = "";

        [ViewResource]
        public string ProcedureDescriptionText
        {
            get { return _ProcedureDescriptionText; }
            set { this.SetProperty(ref _ProcedureDescriptionText, value); }
        }

        string _ProcedureCodeText = "";

        [ViewResource]
        public string ProcedureCodeText
        {
            get { return _ProcedureCodeText; }
            set { this.SetProperty(ref _ProcedureCodeText, value); }
        }

        /// <summary>
        /// DINText keeps its short name as it stands in both field and property; renaming the
        /// property changes the member every caller refers to.
        /// </summary>
        string _DINText = "";

        [ViewResource]
        public string DINText
        {
            get { return _DINText; }
            set { this.SetProperty(ref _DINText, value); }
        }

        /// <summary>
        /// The five amount labels from here down are separate properties, so each can be worded on
        /// its own; none is computed from another.
        /// </summary>
        string _SubmittedAmountText = "";

        [ViewResource]
        public string SubmittedAmountText
        {
            get { return _SubmittedAmountText; }
            set { this.SetProperty(ref _SubmittedAmountText, value); }
        }

        string _TotalPaidAmountText = "";

        [ViewResource]
        public string TotalPaidAmountText
        {
            get { return _TotalPaidAmountText; }
            set { this.SetProperty(ref _TotalPaidAmountText, value); }
        }

        string _PlanPaidAmountText = "";

        [ViewResource]
        public string PlanPaidAmountText
        {
            get { return _PlanPaidAmountText; }
            set { this.SetProperty(ref _PlanPaidAmountText, value); }
        }

        string _CobAmountText = "";

        [ViewResource]
        public string CobAmountText
        {
            get { return _CobAmountText; }
            set { this.SetProperty(ref _CobAmountText, value); }
        }

        /// <summary>
        /// This HCSA total label is declared apart from the similarly named ClaimTotalPaidHCSAText
        /// in the confirmation classes, so the two can hold different text.
        /// </summary>
        string _TotalPaidHCSAText = "";

        [ViewResource]
        public string TotalPaidHCSAText
        {
            get { return _TotalPaidHCSAText; }
            set { this.SetProperty(ref _TotalPaidHCSAText, value); }
        }

        /// <summary>
        /// ClaimLineCellText is the last entry; a new label goes below it with the same field,
        /// attribute and setter shape.
        /// </summary>
        string _ClaimLineCellText = "";

        [ViewResource]
        public string ClaimLineCellText
        {
            get { return _ClaimLineCellText; }
            set { this.SetProperty(ref _ClaimLineCellText, value); }
        }
    }
}
