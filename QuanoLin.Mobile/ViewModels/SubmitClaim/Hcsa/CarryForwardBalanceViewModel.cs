/*
 * Decides whether a tapped health spending claim may be selected or deselected against two benefit
 * periods, keeps the shared selected-claim list in step and refreshes the totals shown.
 * OnClaimSelected first asks GetFundsAvailable for the funds left in each period, blocks or warns
 * on new selections, then toggles the item and calls CalculateTotals, which calls
 * GetFundsAvailable again for the displayed balances. GetFundsAvailable spends current-period
 * selections from leftover previous-period funds first and only then from current funds. Selection
 * state lives in SubmitNewClaimState.SelectedHcsaClaims, so other pages in the flow see the same
 * list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using QuanoLin.Data.Models;
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources.SubmitClaim.Hcsa;
using SymeFen.Mobile.Core;
using SymeFen.Mobile.Core.Logger;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim.Hcsa
{
    public class CarryForwardBalanceViewModel : CaryForwardTypeViewModel<CarryForwardBalanceViewResources>
    {
        /// <summary>
        /// Only new selections are checked: every guard below also requires !item.IsSelected, so
        /// deselecting an item always goes through. A blocking case returns before the toggle and
        /// leaves the list as it was. A warning-only case lets the selection go ahead.
        /// </summary>
        internal async override Task OnClaimSelected(ClaimObservable item, bool showAlerts = true)
        {
            SubmitNewClaimState.SelectedHcsaClaims.TotalWithCobAdjustment();

            ValueTuple<decimal, decimal> funds = GetFundsAvailable();
            decimal previous = funds.Item1;
            decimal current = funds.Item2;

            // Both balances are clamped at zero before they are added, so a negative previous
            // balance cannot cancel out a positive current one. Example: previous -50 and current
            // 0 give 0 + 0, so a new selection is refused.
            if (Math.Max(0, previous) + Math.Max(0, current) <= 0m && !item.IsSelected)
            {
                if (showAlerts)
                {
                    await DisplayAlert(StringResources.GetCommonField("InsufficientFundsTitle"), string.Format(StringResources.GetLoadingMessage("exceededBalanceWarning"), item.Item.ClaimCode.Trim(), "0".ToCurrency()));
                }
                return;
            }

            if (_previousTabSelected)
            {
                if (previous <= 0 && !item.IsSelected)
                {
                    if (showAlerts)
                    {
                        await DisplayAlert(StringResources.GetCommonField("InsufficientFundsTitle"), string.Format(StringResources.GetLoadingMessage("exceededBalanceWarning"), item.Item.ClaimCode.Trim(), "0".ToCurrency()));
                    }
                    return;
                }

                // This is a warning only and does not return. Example: previous 100 and unpaid 150
                // give -50, so the claim is still selected and is paid only in part.
                if ((previous - item.Item.UnpaidAmount) <= 0 && !item.IsSelected)
                {
                    if (showAlerts)
                    {
                        await DisplayAlert(StringResources.GetCommonField("InsufficientFundsTitle"), StringResources.GetLoadingMessage("partiallyPaidWarning"));
                    }
                }
            }
            else
            {
                if (current <= 0 && !item.IsSelected)
                {
                    if (showAlerts)
                    {
                        await DisplayAlert(StringResources.GetCommonField("InsufficientFundsTitle"), string.Format(StringResources.GetLoadingMessage("exceededBalanceWarning"), item.Item.ClaimCode.Trim(), "0".ToCurrency()));
                    }
                    return;
                }

                // Example on the current tab: current 80 and unpaid 120 give -40, so the
                // partial-payment warning is shown and the selection still goes ahead.
                if ((current - item.Item.UnpaidAmount) <= 0 && !item.IsSelected)
                {
                    if (showAlerts)
                    {
                        await DisplayAlert(StringResources.GetCommonField("InsufficientFundsTitle"), StringResources.GetLoadingMessage("partiallyPaidWarning"));
                    }
                }
                else if(previous > 0 && (previous - item.Item.UnpaidAmount) <= 0 && !item.IsSelected)
                {
                    if (showAlerts)
                    {
                        await DisplayAlert(StringResources.GetNonPropertyField("CarryForwardFundsTitle"), string.Format(StringResources.GetLoadingMessage("previousStillAvailable"), item.Item.ClaimCode.Trim(), "0".ToCurrency()));
                    }
                }
            }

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
        /// With claims selected, each period's selected total is capped at that period's
        /// BenefitPeriodFunds when there is no coordination of benefits. With coordination, the
        /// totals are left uncapped and the COB total is subtracted once at the end.
        /// SubmitNewClaimState.HasCob must have a value here, because .Value is read directly.
        /// Balances below zero are shown as zero. With no claims selected, the untouched starting
        /// funds are shown, the totals are hidden and Next is disabled.
        /// </summary>
        internal override Task CalculateTotals(bool showAlerts)
        {
            if (SubmitNewClaimState.SelectedHcsaClaims.Count > 0)
            {
                ValueTuple<decimal, decimal> funds = GetFundsAvailable();
                decimal previous = funds.Item1;
                decimal current = funds.Item2;

                decimal totalSelected = 0;
                       
                if (HcsaClaims.PastYearPeriod != null)
                {
                    decimal totalPastPeriod = TotalsForSelectedPreviousPeriod;

                    if (!SubmitNewClaimState.HasCob.Value && totalPastPeriod > HcsaClaims.PastYearPeriod.BenefitPeriodFunds)
                    {
                        totalPastPeriod = HcsaClaims.PastYearPeriod.BenefitPeriodFunds;
                    }

                    totalSelected += totalPastPeriod;
                }

                if (HcsaClaims.CurrentYearPeriod != null)
                {
                    decimal totalCurrentPeriod = TotalsForSelectedCurrentPeriod;

                    if (!SubmitNewClaimState.HasCob.Value && totalCurrentPeriod > HcsaClaims.CurrentYearPeriod.BenefitPeriodFunds)
                    {
                        totalCurrentPeriod = HcsaClaims.CurrentYearPeriod.BenefitPeriodFunds;
                    }

                    totalSelected += totalCurrentPeriod;
                }

                if (SubmitNewClaimState.HasCob.Value)
                {
                    totalSelected -= SubmitNewClaimState.SelectedHcsaClaims.TotalCob();
                }


                PreviousTotalBalanceAvailable = Math.Max(0, previous).ToCurrency();
                CurrentTotalBalanceAvailable = Math.Max(0, current).ToCurrency();
                TotalExpenses = totalSelected.ToCurrency();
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
         // All the work above is synchronous. The returned task only runs an empty delegate, so
         // awaiting callers get no result from it.
         return Task.Factory.StartNew(() => {}); 
        }

        /// <summary>
        /// Returns (previous, current) funds left after the current selections, with each period's
        /// total reduced by its COB share. The previous value may come back negative, so callers
        /// clamp it. Example: previous start 300, past selections 100 (leaves 200), current start
        /// 500, current selections 250. The 250 is taken from the 200 first, giving -50, and the 50
        /// overflow comes out of current, so the result is (-50, 450).
        /// </summary>
        internal ValueTuple<decimal, decimal> GetFundsAvailable()
        {
            decimal previousPeriodStartingBalance = HcsaClaims.PastYearPeriod?.BenefitPeriodFunds ?? 0;
            decimal currentPeriodStartingBalance = HcsaClaims.CurrentYearPeriod?.BenefitPeriodFunds ?? 0;

            decimal totalForSelectedPastPeriod = TotalsForSelectedPreviousPeriod - CobTotalsForPreviousPeriod;
            decimal totalForSelectedCurrentPeriod = TotalsForSelectedCurrentPeriod - CobTotalsForCurrentPeriod;

            decimal availablePreviousPeriod = previousPeriodStartingBalance - totalForSelectedPastPeriod;
            decimal availableCurrentPeriod = currentPeriodStartingBalance;

            if (availablePreviousPeriod > 0)
            {
                availablePreviousPeriod -= totalForSelectedCurrentPeriod;

                if (availablePreviousPeriod < 0)
                {
                    availableCurrentPeriod -= -availablePreviousPeriod;
                }
            }
            else
            {
                availableCurrentPeriod -= totalForSelectedCurrentPeriod;
            }

            return (availablePreviousPeriod, availableCurrentPeriod);
        }
    }
}
