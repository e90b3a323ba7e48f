/*
 * Drives claim selection against a use-it-or-lose-it fund: it shows the benefit period and the
 * available balance, toggles claims in and out of the shared SelectedHcsaClaims list, and
 * recomputes totals after each change. CalculateTotals sets _exceededBalance, which
 * OnClaimSelected reads to block further selections once the selected total is above the available
 * funds.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources.SubmitClaim.Hcsa;
using QuanoLin.Mobile.Views.SubmitClaim.Hcsa;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim.Hcsa
{
	public class UseItLoseItViewModel : HcsaTypeViewModel<UseItLoseItViewResources>
	{
		string _BalanceText = "";
		public string BalanceText
		{
			get { return _BalanceText; }
			set { SetProperty(ref _BalanceText, value); }
		}

		string _TotalAvailable = "0".ToCurrency(2);
		public string TotalAvailable
		{
			get { return _TotalAvailable; }
			set { SetProperty(ref _TotalAvailable, value); }
		}

		bool _exceededBalance;

		internal override void LoadFromState()
		{
			base.LoadFromState();
			TotalAvailable = HcsaClaims.BenefitPeriodFundsForUseItOrLoseIt().ToCurrency();
			// With no current-year period, the past-year period, if there is one, supplies the
			// dates, and the previous-balance label is used.
			if (HcsaClaims.CurrentYearPeriod == null)
			{
				BalanceText = StringResources.PreviousBalanceText;
				if (HcsaClaims.PastYearPeriod != null)
					PeriodDate = $"{HcsaClaims.PastYearPeriod?.BenefitPeriodStart.ToDateTimeString()} {StringResources.GetNonPropertyField("ToText")} {HcsaClaims.PastYearPeriod?.BenefitPeriodEnd.ToDateTimeString()}";
			}
			else
			{
				BalanceText = StringResources.CurrentBalanceText;
				PeriodDate = $"{HcsaClaims.CurrentYearPeriod?.BenefitPeriodStart.ToDateTimeString()} {StringResources.GetNonPropertyField("ToText")} {HcsaClaims.CurrentYearPeriod?.BenefitPeriodEnd.ToDateTimeString()}";
			}
		}

		internal override async Task OnClaimSelected(ClaimObservable item, bool showAlerts = true)
		{
			// Once the balance is exceeded, only deselecting is allowed. A tap on an unselected
			// claim leaves it unselected, and the alert names the claim code with a zero amount.
			if (_exceededBalance && !item.IsSelected)
			{
				if (showAlerts)
					await DisplayAlert(StringResources.GetCommonField("InsufficientFundsTitle"), string.Format(StringResources.GetLoadingMessage("exceededBalanceWarning"), item.Item.ClaimCode.Trim(), "0".ToCurrency(2)));
				return;
			}

			item.IsSelected = !item.IsSelected;
			if (item.IsSelected)
				SubmitNewClaimState.SelectedHcsaClaims.Add(item);
			else
				SubmitNewClaimState.SelectedHcsaClaims.Remove(item);
			await CalculateTotals(showAlerts);
		}

		internal override async Task CalculateTotals(bool showAlerts)
		{
			if (SubmitNewClaimState.SelectedHcsaClaims.Count > 0)
			{
				decimal totals = SubmitNewClaimState.SelectedHcsaClaims.TotalWithCobAdjustment();
				// A negative total from the adjustment counts as zero.
				totals = Math.Max(0, totals);
				decimal adjustedAvailable = HcsaClaims.BenefitPeriodFundsForUseItOrLoseIt() - totals;
				// For example, funds of 500 and totals of 650 give -150. The flag is set,
				// TotalAvailable shows 0 and TotalExpenses is capped at 500.
				if (adjustedAvailable < 0)
				{
					_exceededBalance = true;
					if (showAlerts)
						await DisplayAlert(StringResources.GetCommonField("InsufficientFundsTitle"), StringResources.GetLoadingMessage("partiallyPaidWarning"));
				}
				else
					_exceededBalance = false;

				TotalAvailable = Math.Max(0, adjustedAvailable).ToCurrency();
				TotalExpenses = Math.Min(totals, HcsaClaims.BenefitPeriodFundsForUseItOrLoseIt()).ToCurrency();
				TotalSelectedText = string.Format(StringResources.GetNonPropertyField("TotalSelectedText"), SubmitNewClaimState.SelectedHcsaClaims.Count);

				ShowTotals = true;
				NextButtonEnabled = true;
			}
			else
			{
				// With nothing selected, the flag is cleared, the full fund is shown again and
				// Next is disabled.
				_exceededBalance = false;
				TotalAvailable = HcsaClaims.BenefitPeriodFundsForUseItOrLoseIt().ToCurrency();
				ShowTotals = false;
				NextButtonEnabled = false;
			}
		}

		/// <summary>
		/// Claims from later pages are appended after the ones already listed.
		/// </summary>
		internal override void OnNewClaimsFromLoadMore(BatchableObservableCollection<ClaimObservable> items) => ClaimItems.AddRange(items);
	}
}
