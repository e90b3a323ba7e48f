/*
 * Holds the label strings for the dental version of the add-expense screen. It adds procedure,
 * tooth, surface, fee, lab charge and receipt-total captions to the ones it inherits from
 * AddExpenseViewResources. Each one is a [ViewResource] property whose writes go through
 * SetProperty.
 */
using QuanoLin.Mobile.ViewModels.SubmitClaim;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewResources.SubmitClaim
{
    public class AddDentalExpenseViewResources : AddExpenseViewResources
    {
        /// <summary>
        /// Binds this resource set to AddDentalExpenseViewModel. The abstract
        /// AddExpenseViewResources does not override this itself.
        /// </summary>
        protected override System.Type ViewModelType => typeof(AddDentalExpenseViewModel);

        /// <summary>
        /// Each backing field starts as an empty string, so a caption reads as empty rather than
        /// null until a value is assigned.
        /// </summary>
        private string _ProcedureCodeText = "";
        [ViewResource]
        public string ProcedureCodeText
        {
            get { return _ProcedureCodeText; }
            set { SetProperty(ref _ProcedureCodeText, value); }
        }

        private string _ToothCodeText = "";
        [ViewResource]
        public string ToothCodeText
        {
            get { return _ToothCodeText; }
            set { SetProperty(ref _ToothCodeText, value); }
        }

        private string _ToothSurfaceText = "";
        [ViewResource]
        public string ToothSurfaceText
        {
            get { return _ToothSurfaceText; }
            set { SetProperty(ref _ToothSurfaceText, value); }
        }

        private string _DentistFeeText = "";
        [ViewResource]
        public string DentistFeeText
        {
            get { return _DentistFeeText; }
            set { SetProperty(ref _DentistFeeText, value); }
        }

        private string _LabChargeText = "";
        [ViewResource]
        public string LabChargeText
        {
            get { return _LabChargeText; }
            set { SetProperty(ref _LabChargeText, value); }
        }

        private string _TotalReceiptText = "";
        [ViewResource]
        public string TotalReceiptText
        {
            get { return _TotalReceiptText; }
            set { SetProperty(ref _TotalReceiptText, value); }
        }
    }
}
