/*
 * Gates the tapping of claims against the funds left in a previous (carry-forward) benefit period
 * and a current one. OnClaimSelected asks GetFundsAvailable for both balances and runs checks for
 * whichever tab is active. It then toggles the claim's IsSelected flag, updates the shared
 * SubmitNewClaimState.SelectedHcsaClaims list and calls CalculateTotals to refresh the displayed
 * balances. Previous-period overspend is drawn from the current period, so the two balances depend
 * on each other.
 */
using System;
using System.Threading.Tasks;
using QuanoLin.Mobile.ViewResources.SubmitClaim.Hcsa;
using QuanoLin.Mobile.Models;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim.Hcsa
{
    public class CarryForwardExpenseViewModel : CaryForwardTypeViewModel<CarryForwardExpenseViewResources>
    {
        /// <summary>
        /// Every blocking check also requires !item.IsSelected, so deselecting a claim is never
        /// refused; only a new selection can be. Checks that show an alert without returning still
        /// let the selection go through. With showAlerts false the same checks run silently.
        /// </summary>
        internal override async Task OnClaimSelected(ClaimObservable item, bool showAlerts = true)
        {
            var selectedTotals = SubmitNewClaimState.SelectedHcsaClaims.TotalWithCobAdjustment();
            var (previous, current) = GetFundsAvailable();
            // Negative balances are clamped to zero before adding, so an overspent period does not
            // cancel the other's funds; e.g. previous -50 and current 250 give 250.
            var totalAvailable = Math.Max(decimal.Zero, previous) + Math.Max(decimal.Zero, current);

            if (totalAvailable <= decimal.Zero && !item.IsSelected)
            {
                if (showAlerts)
                {
                    await DisplayAlert(StringResources.GetCommonField("InsufficientFundsTitle"),
                                       string.Format(StringResources.GetLoadingMessage("exceededBalanceWarning"),
                                       item.Item.ClaimCode.Trim(),
                                       "0".ToCurrency()));
                }

                return;
            }

            if (_previousTabSelected)
            {
                if (totalAvailable <= decimal.Zero && !item.IsSelected)
                {
                    if (showAlerts)
                    {
                        await DisplayAlert(StringResources.GetCommonField("InsufficientFundsTitle"),
                                                     string.Format(StringResources.GetLoadingMessage("exceededBalanceWarning"),
                                                     item.Item.ClaimCode.Trim(),
                                                     "0".ToCurrency()));
                    }
                    return;
                }
                // Fires only while the previous period still has funds and this claim would use
                // them up; e.g. previous 100 and unpaid 150 give -50, so the notice is shown but
                // the claim is still selected.
                if (previous > decimal.Zero && previous - item.Item.UnpaidAmount <= decimal.Zero && !item.IsSelected)
                {
                    if (showAlerts)
                    {
                        await DisplayAlert(StringResources.GetNonPropertyField("CarryForwardFundsTitle"),
                                                   StringResources.GetLoadingMessage("previousStillAvailable"));
                    }
                }
            }
            else
            {
                // On the current tab only the current balance counts, and it already has any
                // previous-period overspend deducted by GetFundsAvailable.
                if (current <= decimal.Zero && !item.IsSelected)
                {
                    if (showAlerts)
                    {
                        await DisplayAlert(StringResources.GetCommonField("InsufficientFundsTitle"),
                                                   string.Format(StringResources.GetLoadingMessage("exceededBalanceWarning"),
                                                   item.Item.ClaimCode.Trim(),
                                                   "0".ToCurrency()));
                    }
                    return;
                }
                // A claim larger than the remaining current balance gets a partly-paid warning,
                // yet is still selected.
                if (current - item.Item.UnpaidAmount <= decimal.Zero && !item.IsSelected)
                {
                    if(showAlerts)
                    {
                        await DisplayAlert(StringResources.GetCommonField("InsufficientFundsTitle"),
                                                 StringResources.GetLoadingMessage("partiallyPaidWarning"));
                    }
                }
            }



            // IsSelected and SelectedHcsaClaims are changed together so they stay in step, and
            // CalculateTotals must follow because it reads both.
            item.IsSelected = !item.IsSelected;
            if (item.IsSelected)
            {
                SubmitNewClaimState.SelectedHcsaClaims.Add(item);
            }
            else
            {
                SubmitNewClaimState.SelectedHcsaClaims.Remove(item);
            }

            await CalculateTotals(showAlerts);
        }

        /// <summary>
        /// Returns the balances left after subtracting the selected claims, net of their COB
        /// amounts, from each period's funds. Previous may be negative; callers clamp it with
        /// Math.Max for display.
        /// </summary>
        internal (decimal Previous, decimal Current) GetFundsAvailable()
        {
            var previousAvailable = HcsaClaims.PastYearPeriod?.BenefitPeriodFunds ?? 0;
            var currentAvailable = HcsaClaims.CurrentYearPeriod?.BenefitPeriodFunds ?? 0;
            var previousTotal = TotalsForSelectedPreviousPeriod - CobTotalsForPreviousPeriod;
            var currentPeriodTotals = TotalsForSelectedCurrentPeriod - CobTotalsForCurrentPeriod;
            var previousPeriodBalance = previousAvailable - previousTotal;
            var currentPeriodBalance = currentAvailable;
            // Overspend of the previous period is charged to the current one: past funds 100 with
            // 150 selected give previous -50; current funds 500 with 200 selected give 500 - 50 -
            // 200 = 250.
            if (previousPeriodBalance <= decimal.Zero)
            {
                currentPeriodBalance += previousPeriodBalance;
            }
            currentPeriodBalance -= currentPeriodTotals;
            return (previousPeriodBalance, currentPeriodBalance);
        }

        /// <summary>
        /// With at least one claim selected it shows clamped balances and the selected total; with
        /// none it shows each period's raw funds, hides the totals and disables Next. HasCob.Value
        /// is read only in the first branch and must have a value there.
        /// </summary>
        internal override Task CalculateTotals(bool showAlerts)
        {
            if (SubmitNewClaimState.SelectedHcsaClaims.Count > 0)
            {
                var (previous, current) = (GetFundsAvailable());

                decimal amountSelectedText = 0;
                if (HcsaClaims.PastYearPeriod != null)
                {
                    var preTotal = TotalsForSelectedPreviousPeriod;

                    // Without COB, a period's total is capped at that period's funds, so 150
                    // selected against 100 funds counts as 100; with COB the full amount is kept
                    // and the COB total is subtracted below.
                    if (!SubmitNewClaimState.HasCob.Value && preTotal > HcsaClaims.PastYearPeriod.BenefitPeriodFunds)
                    {
                        preTotal = HcsaClaims.PastYearPeriod.BenefitPeriodFunds;
                    }
                    amountSelectedText += preTotal;
                }
                if (HcsaClaims.CurrentYearPeriod != null)
                {
                    var curTotal = TotalsForSelectedCurrentPeriod;
                    if (!SubmitNewClaimState.HasCob.Value && curTotal > HcsaClaims.CurrentYearPeriod.BenefitPeriodFunds)
                    {
                        curTotal = HcsaClaims.CurrentYearPeriod.BenefitPeriodFunds;
                    }
                    amountSelectedText += curTotal;
                }

                if (SubmitNewClaimState.HasCob.Value)
                {
                    amountSelectedText -= SubmitNewClaimState.SelectedHcsaClaims.TotalCob();
                }

                PreviousTotalBalanceAvailable = Math.Max(decimal.Zero, previous).ToCurrency();
                CurrentTotalBalanceAvailable = Math.Max(decimal.Zero, current).ToCurrency();
                TotalExpenses = amountSelectedText.ToCurrency();
                TotalSelectedText = string.Format(StringResources.GetNonPropertyField("TotalSelectedText"), SubmitNewClaimState.SelectedHcsaClaims.Count);
                ShowTotals = true;
                NextButtonEnabled = true;
            }
            else
            {
                PreviousTotalBalanceAvailable = HcsaClaims.PastYearPeriod?.BenefitPeriodFunds.ToCurrency();
                CurrentTotalBalanceAvailable = HcsaClaims.CurrentYearPeriod?.BenefitPeriodFunds.ToCurrency();
                ShowTotals = false;
                NextButtonEnabled = false;
            }
            // All work above runs synchronously; the returned task only runs an empty action so
            // callers can await it.
            return Task.Factory.StartNew(() => { });
        }
    }

}
