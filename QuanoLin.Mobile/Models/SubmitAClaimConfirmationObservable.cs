/*
 * Wraps a claim-submission confirmation for binding. The base class only holds the record. The
 * HCSA subclass also precomputes currency strings for the submitted, paid and HCSA-paid amounts.
 * It reads whether HCSA applies from the shared application state's member summary once, so the
 * visibility flag does not follow later changes to that summary.
 */
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Mobile.ViewResources.SubmitClaim;
using SymeFen.Mobile.Core;
using SymeFen.Mobile.Core.Manager;

namespace QuanoLin.Mobile.Models
{
    public class SubmitAClaimConfirmationObservable : ObservableObject
    {
        public SubmitAClaimConfirmationObservable(SubmitAClaimConfirmation submitAClaimConfirmation)
        {
            Item = submitAClaimConfirmation;
        }

        public SubmitAClaimConfirmation Item { get; set; }
    }

    public class HcsaConfirmationObservable : SubmitAClaimConfirmationObservable
    {
        /// <summary>
        /// String resources supplied by the creator, kept on the item so the view can bind labels
        /// next to the values.
        /// </summary>
        public HcsaConfirmationLinesViewResources StringResources { get; set; }

        string _SubmittedAmount = string.Empty;
        public string SubmittedAmount
        {
            get => _SubmittedAmount;
            set => SetProperty(ref _SubmittedAmount, value);
        }

        string _TotalPaid = string.Empty;
        public string TotalPaid
        {
            get => _TotalPaid;
            set => SetProperty(ref _TotalPaid, value);
        }

        string _HCSAPaid = string.Empty;
        public string HCSAPaid
        {
            get => _HCSAPaid;
            set => SetProperty(ref _HCSAPaid, value);
        }

        bool _HCSAVisible;
        public bool HCSAVisible
        {
            get => _HCSAVisible;
            set => SetProperty(ref _HCSAVisible, value);
        }

        public HcsaConfirmationObservable(SubmitAClaimConfirmation item, HcsaConfirmationLinesViewResources stringResources) : base(item)
        {
            StringResources = stringResources;
            // ToCurrency is called here without an argument, unlike the currency converter, which
            // passes 2.
            SubmittedAmount = item.SubmittedAmount.ToCurrency();
            TotalPaid = item.PaidAmount.ToCurrency();
            HCSAPaid = item.PaidByHCSA.ToCurrency();
            // MemberSummary must already be loaded in the ApplicationState singleton, or this line
            // throws.
            HCSAVisible = SingletonManager<ApplicationState>.Default.MemberSummary.IsHCSAAvailable;
        }
    }
}
