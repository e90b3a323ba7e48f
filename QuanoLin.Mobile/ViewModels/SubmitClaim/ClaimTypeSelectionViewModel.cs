/*
 * First step of the claim submission flow, where the user picks a claim type. Each tap records the
 * chosen ClaimType in the shared submission state. A new claim goes straight to the claimant
 * selection page. An HCSA claim first fetches HCSA claim details with a fresh filter and moves on
 * only if the list is non-empty and its risk method is one of the three recognised kinds. API
 * failures go to HandleApiException with a retry that repeats the whole download. Other failures
 * are shown to the user and reported to App Center Crashes.
 */
using System;
using System.Threading.Tasks;
using QuanoLin.Data.Models.SubmitAClaim;
using SymeFen.Mobile.Controls;
using Microsoft.AppCenter.Crashes;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources.SubmitClaim;
using Xamarin.Forms;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim
{
    public class ClaimTypeSelectionViewModel : SubmitClaimViewModel<ClaimTypeSelectionViewResources>
    {
        public ClaimTypeSelectionViewModel()
        {
            // The page moves on through the claim-type commands, not through the Next button.
            NextButtonEnabled = false;
        }

        /// <summary>
        /// Both claim types use this to reach the claimant selection page.
        /// </summary>
        protected override Task NextButtonTappedInternal()
        {
            return SubmitClaimNavigation.PushAsync(new QuanoLin.Mobile.Views.SubmitClaim.ClaimantSelectionView());
        }

        private Command _NewClaimTappedCommand;

        public Command NewClaimTappedCommand => _NewClaimTappedCommand ?? (_NewClaimTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent();
            ApplicationState.SubmitNewClaimState.ClaimType = ClaimType.NewClaim;
            await NextButtonTappedInternal();
        }));

        private Command _HcsaTappedCommand;

        public Command HcsaTappedCommand => _HcsaTappedCommand ?? (_HcsaTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent();
            ApplicationState.SubmitNewClaimState.ClaimType = ClaimType.HcsaClaim;
            await DownloadHcasClaims();
        }));

        private async Task DownloadHcasClaims()
        {
            IsBusy = true;

            try
            {
                // Each download starts from a new default filter, replacing any filter left from
                // an earlier attempt.
                SubmitNewClaimState.HcsaFilter = new HcsaClaimFilter();
                var filter = ApplicationState.SubmitNewClaimState.HcsaFilter;
                HealthCareSpendingAccountTopupClaims response = await ApiServicesManager.Default.ClaimsApiService.GetHcsaDetails(filter);
                // A null or empty list only produces an information alert. HcsaClaims is not
                // updated, and navigation does not happen.
                if (response.ClaimList == null || response.ClaimList.Count == 0)
                {
                    await DisplayAlert(StringResources.GetCommonField("informationTitle"), StringResources.GetNonPropertyField("noHcsaItems"));
                }
                else
                {
                    SubmitNewClaimState.HcsaClaims = response;
                    // Navigation happens only for the use-it-or-lose-it, carry-forward-balance and
                    // carry-forward-expense methods. Any other value is shown to the user and
                    // logged.
                    if (response.IsUseItOrLoseIt() || response.IsCarryForwardBalance() || response.IsCarryForwardExpense())
                    {
                        await NextButtonTappedInternal();
                    }
                    else
                    {
                        await DisplayAlert("Error", "Unknown HCSA Risk Method of " + response.HCSARiskMethod);
                        Crashes.TrackError(new Exception("Unknown HCSA Risk Method " + response.HCSARiskMethod));
                    }
                }
            }
            catch (SymeFen.Mobile.Core.ApiException e)
            {
                // The retry action runs this same method again, so a retry resets the filter and
                // sets IsBusy again.
                HandleApiException(e,
                    async () =>
                    {
                        await DownloadHcasClaims();
                    });
            }
            catch (Exception e)
            {
                await DisplayAlert("Error", "Unable to submit claim, following error occured and has been logged.\r\nError:" + e.Message);
                Crashes.TrackError(e);
            }
            finally
            {
                // Runs on every path, including after HandleApiException returns, so the busy
                // indicator is cleared whatever the outcome.
                IsBusy = false;
            }
        }
    }
}
