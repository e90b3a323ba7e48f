/*
 * Displays one claim line through its view model. When built from a claim item that has receipts,
 * it fetches that claim's details and adds an image view per receipt; a detail-based page hides
 * the receipt area.
 */
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.Views.SubmitClaim;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Claims
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimLineDetailsView : ClaimLineDetailsViewXaml
    {
        /// <summary>
        /// Without receipts, receiptsStack is hidden and no fetch is made.
        /// </summary>
        public ClaimLineDetailsView(ClaimLineObservable claimLine, ClaimItemObservable claim)
        {
            InitializeComponent();
            InitializeInternal(false, false);

            ViewModel.SetClaimLine(claimLine, claim);
            if (claim.HasReceipts)
            {
                LoadReceiptsViews(claim.ClaimItem.ClaimId);
            }
            else
            {
                receiptsStack.IsVisible = false;
            }
        }

        /// <summary>
        /// Lines opened from a claim detail never show receipts.
        /// </summary>
        public ClaimLineDetailsView(ClaimLineObservable claimLine, ClaimDetailObservable detail)
        {
            InitializeComponent();
            InitializeInternal(false, false);

            ViewModel.SetClaimLine(claimLine, detail);
            receiptsStack.IsVisible = false;
        }

        /// <summary>
        /// The constructor calls this without awaiting it, so the page is built before the images
        /// arrive. The finally block clears the busy flag whether the fetch succeeds or throws.
        /// </summary>
        async void LoadReceiptsViews(int ClaimId)
        {
            try
            {
                ViewModel.IsBusy = true;
                var receipts = await ApiServicesManager.Default.ClaimsApiService.GetClaimDetail(ClaimId);
                var observables = receipts.Receipts.ToObservable();

                foreach (var receipt in observables)
                {
                    // Each receipt gets its own image view, added to container in the order the
                    // receipts are returned.
                    var ImageView = new ReceiptImageView(receipt, null, 140, true);
                    container.Children.Add(ImageView);
                }
            }
            catch
            {
            }
            finally
            {
                ViewModel.IsBusy = false;
            }
        }

        protected override void OnAppearing()
        {
        }
    }
}
