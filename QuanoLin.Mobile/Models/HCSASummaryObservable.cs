/*
 * Turns an HCSA summary for one benefit period into display values. These are currency strings for
 * the available, spent, allocated and carried-forward amounts, plus the share of funds already
 * spent as a percentage. Everything is computed once in the constructor. AvailableText and
 * SpentText are labels left empty for a caller to set.
 */
using QuanoLin.Data.Models;
using SymeFen.Mobile.Core;
using SymeFen.Mobile.Core.Manager;

namespace QuanoLin.Mobile.Models
{
    public class HCSASummaryObservable : ObservableObject
    {
        public int BenefitPeriodID { get; set; }

        public HCSASummary HCSASummary { get; set; }

        private string _AvailableText = "";
        public string AvailableText { get => _AvailableText; set => SetProperty(ref _AvailableText, value); }

        private string _SpentText = "";
        public string SpentText { get => _SpentText; set => SetProperty(ref _SpentText, value); }

        private string _BenefitPeriod = "";
        public string BenefitPeriod { get => _BenefitPeriod; set => SetProperty(ref _BenefitPeriod, value); }
        
        private string _AvailableAmount = "";
        public string AvailableAmount{ get => _AvailableAmount; set => SetProperty(ref _AvailableAmount, value); }
        
        private string _SpentAmount = "";
        public string SpentAmount{ get => _SpentAmount; set => SetProperty(ref _SpentAmount, value); }

        private float _PercentageSpent;
        public float PercentageSpent { get => _PercentageSpent; set => SetProperty(ref _PercentageSpent, value); }

        private string _AllocationAmount = "";
        public string AllocationAmount { get => _AllocationAmount; set => SetProperty(ref _AllocationAmount, value); }

        private string _CarriedForwardBalance = "";
        public string CarriedForwardBalance { get => _CarriedForwardBalance; set => SetProperty(ref _CarriedForwardBalance, value); }

        public HCSASummaryObservable(HCSASummary hCSASummary)
        {
            HCSASummary = hCSASummary;
            BenefitPeriodID = HCSASummary.BenefitPeriodId;
            BenefitPeriod = HCSASummary.BenefitPeriod;
            AvailableAmount = HCSASummary.AvailableFunds.ToCurrency();
            SpentAmount = HCSASummary.TotalClaimsPaidAmount.ToCurrency();
            AllocationAmount = HCSASummary.AllocationAmount.ToCurrency();
            CarriedForwardBalance = HCSASummary.CarriedForwardPriorPeriod.ToCurrency();

            // Paid plus available is the total pool. When it is zero, the bar shows as fully spent
            // and the division below is skipped, since decimal division by zero throws.
            if ((HCSASummary.TotalClaimsPaidAmount + HCSASummary.AvailableFunds) == 0M)
            {
                PercentageSpent = 100f;
            }
            else
            {
                // Computed in decimal and then cast to float. For example, 250 paid with 750
                // available gives 250 / 1000 * 100 = 25.
                PercentageSpent = (float)((HCSASummary.TotalClaimsPaidAmount / (HCSASummary.TotalClaimsPaidAmount + HCSASummary.AvailableFunds)) * 100);
            }
        }
    }
}
