/*
 * Turns one claims history record into display strings for a list cell. Both dates use
 * AppSettings.DefaultDateFormat and the paid amount is formatted as currency. Values are copied
 * once in the constructor, so assigning ClaimsHistory later leaves the derived strings as they
 * were. The label properties ending in Text are not filled here and stay empty unless a caller
 * sets them.
 */
using QuanoLin.Data.Models;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.Models
{
    public class ClaimsHistoryObservable : ObservableObject
    {
        private ClaimsHistory _ClaimsHistory;
        private string _ClaimNumberText = "";
        private string _ClaimNumber = "";
        private string _ProcessedDateText = "";
        private string _ProcessedDate = "";
        private string _DateOfServiceText = "";
        private string _DateOfService = "";
        private string _StatusText = "";
        private string _Status = "";
        private string _AmountPaidText = "";
        private string _AmountPaid = "";
        private string _BenefitText = "";
        private string _Benefit = "";

        public ClaimsHistoryObservable(ClaimsHistory item)
        {
            // Assigned first because the lines below read through the ClaimsHistory property.
            this.ClaimsHistory = item;

            ClaimNumber = ClaimsHistory.ClaimNumber;
            // Both dates use the same shared format, so changing that setting changes every list
            // that uses it.
            ProcessedDate = ClaimsHistory.ProcessedDate.ToString(AppSettings.DefaultDateFormat);
            DateOfService = ClaimsHistory.DateOfService.ToString(AppSettings.DefaultDateFormat);
            // Status and benefit are copied exactly as the record holds them.
            Status = ClaimsHistory.Status;
            AmountPaid = ClaimsHistory.AmountPaid.ToCurrency();
            Benefit = ClaimsHistory.Benefit;
        }

        public ClaimsHistory ClaimsHistory { get => _ClaimsHistory; set => SetProperty(ref _ClaimsHistory, value); }
        public string ClaimNumberText { get => _ClaimNumberText; set => SetProperty(ref _ClaimNumberText, value); }
        public string ClaimNumber { get => _ClaimNumber; set => SetProperty(ref _ClaimNumber, value); }
        public string ProcessedDateText { get => _ProcessedDateText; set => SetProperty(ref _ProcessedDateText, value); }
        public string ProcessedDate { get => _ProcessedDate; set => SetProperty(ref _ProcessedDate, value); }
        public string DateOfServiceText { get => _DateOfServiceText; set => SetProperty(ref _DateOfServiceText, value); }
        public string DateOfService { get => _DateOfService; set => SetProperty(ref _DateOfService, value); }
        public string StatusText { get => _StatusText; set => SetProperty(ref _StatusText, value); }
        public string Status { get => _Status; set => SetProperty(ref _Status, value); }
        public string AmountPaidText { get => _AmountPaidText; set => SetProperty(ref _AmountPaidText, value); }
        public string AmountPaid { get => _AmountPaid; set => SetProperty(ref _AmountPaid, value); }
        public string BenefitText { get => _BenefitText; set => SetProperty(ref _BenefitText, value); }
        public string Benefit { get => _Benefit; set => SetProperty(ref _Benefit, value); }
    }
}
