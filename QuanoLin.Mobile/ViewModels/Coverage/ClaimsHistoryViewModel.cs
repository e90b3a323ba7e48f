/*
 * Holds the bindable list of claims history items. When one is tapped, it downloads that claim's
 * detail by ClaimId and pushes a detail page built from the result.
 */
using System;
using Xamarin.Forms;
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.Views.Claims;
using QuanoLin.Mobile.ViewResources;

namespace QuanoLin.Mobile.ViewModels.Coverage
{
    public class ClaimsHistoryViewModel : ViewModel<ClaimsHistoryViewResources>
    {
        private BatchableObservableCollection<ClaimsHistoryObservable> _ClaimsHistoryListItems;
        public BatchableObservableCollection<ClaimsHistoryObservable> ClaimsHistoryListItems
        {
            get => _ClaimsHistoryListItems;
            set => SetProperty(ref _ClaimsHistoryListItems, value);
        }

        private Command<ClaimsHistoryObservable> _ClaimItemTappedCommand;
        public Command<ClaimsHistoryObservable> ClaimItemTappedCommand
        {
            get
            {
                // IsBusy covers the download and the page push. API errors go to the base handler
                // with no retry action, and other errors are shown to the user and reported to App
                // Center Crashes.
                return _ClaimItemTappedCommand ?? (_ClaimItemTappedCommand = new Command<ClaimsHistoryObservable>(async (claim) =>
                {
                    TrackUserInteractionEvent("ClaimItemTappedCommand");
                    try
                    {
                        IsBusy = true;
                        // This local variable hides the ClaimsHistoryListItems property. It holds
                        // the downloaded claim detail, and the bound history list is not changed.
                        var ClaimsHistoryListItems = (await ApiServicesManager.Default.ClaimsApiService.GetClaimDetail(claim.ClaimsHistory.ClaimId)).ToObservable();
                        await Navigation.PushAsync(new ClaimDetailsView(ClaimsHistoryListItems));
                    }
                    catch (SymeFen.Mobile.Core.ApiException ape)
                    {
                        IsBusy = false;
                        HandleApiException(ape);
                    }
                    catch (Exception ex)
                    {
                        await DisplayAlert("Claim Detail Error", "Unable to download claim detail, following error occured and has been logged.\r\nError:" + ex.Message);
                        Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
                    }
                    finally
                    {
                        // Runs on every path, so the busy flag is cleared even after the
                        // ApiException branch has already cleared it.
                        IsBusy = false;
                    }
                }));
            }
        }
    }
}
