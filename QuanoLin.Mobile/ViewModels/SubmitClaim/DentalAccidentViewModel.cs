/*
 * Dental accident step of the claim flow, where the user can only go back or upload an image. The
 * Next button is disabled, and its handler only shows an alert. Uploading opens the receipt upload
 * flow and then removes this page from the navigation stack.
 */
using System;
using System.Threading.Tasks;
using System.Linq;
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources.SubmitClaim;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim
{
    public class DentalAccidentViewModel : SubmitClaimViewModel<DentalAccidentViewResources>
    {
        public DentalAccidentViewModel()
        {
            NextButtonEnabled = false;
        }
        protected override Task NextButtonTappedInternal()
        {
            // Only reachable if the Next button gets enabled. It shows an alert and never
            // navigates.
            return DisplayAlert("", "next should not work, user should go back or upload an image");
        }
        Command _UploadImageTappedCommand;

        public Command UploadImageTappedCommand => _UploadImageTappedCommand ?? (_UploadImageTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent();
            // The page on top is captured before ShowUploadReceipts runs, so the page removed is
            // this one, whatever the upload step adds to the stack.
            var page = SubmitClaimNavigation.NavigationStack.Last();
            await ShowUploadReceipts();
            // Taking this page out of the stack means going back from later pages skips this step.
            SubmitClaimNavigation.RemovePage(page);
        }));
    }
}
