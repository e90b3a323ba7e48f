/*
 * Lets the user choose between typing in claim details and uploading receipt images. Each choice
 * records SubmitNewClaimState.SubmissionType and then routes through NextButtonTappedInternal.
 * Next starts disabled, so only the two choice commands move the flow on.
 */
using System;
using System.Threading.Tasks;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.Services;
using QuanoLin.Mobile.ViewResources.SubmitClaim;
using QuanoLin.Mobile.Views;
using QuanoLin.Mobile.Views.SubmitClaim;
using QuanoLin.Mobile.Views.SubmitClaim.Ehc;
using QuanoLin.Mobile.Views.SubmitClaim.Hcsa;
using SymeFen.Mobile.Core;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim
{
    public class SubmissionTypeSelectionViewModel : SubmitClaimViewModel<SubmissionTypeSelectionViewResources>
    {
        private Command _EnterClaimDetailsTappedCommand;
        private Command _UploadImageTappedCommand;

        public SubmissionTypeSelectionViewModel()
        {
            NextButtonEnabled = false;
        }

        public Command EnterClaimDetailsTappedCommand =>
            _EnterClaimDetailsTappedCommand ?? (_EnterClaimDetailsTappedCommand = new Command(async () =>
            {
                TrackUserInteractionEvent(nameof(EnterClaimDetailsTappedCommand));
                SubmitNewClaimState.SubmissionType = SubmissionType.RealTimeDetails;
                await NextButtonTappedInternal();
            }));

        public Command UploadImageTappedCommand => _UploadImageTappedCommand ?? (_UploadImageTappedCommand =
            new Command(async () =>
            {
                TrackUserInteractionEvent(nameof(UploadImageTappedCommand));
                SubmitNewClaimState.SubmissionType = SubmissionType.Upload;
                await NextButtonTappedInternal();
            }));

        /// <summary>
        /// For typed details, any receipts are cleared to null, and the next page depends on the
        /// benefit. Extended health care with the other-extended-health category goes to clinic
        /// selection. Other extended health care goes to practitioner selection with true, and
        /// every other benefit goes to practitioner selection with false. Any other submission type
        /// goes to the upload page through ShowUploadReceipts, which creates a fresh receipt list
        /// when it is null.
        /// </summary>
        protected override Task NextButtonTappedInternal()
        {
            if (SubmitNewClaimState.SubmissionType == SubmissionType.RealTimeDetails)
            {
                SubmitNewClaimState.Receipts = null;

                if (SubmitNewClaimState.SelectedBenefit.BenefitType.IsExtendedHealthCare())
                {
                    if (SubmitNewClaimState.SelectedServiceType.BenefitCategory.IsOtherExtendedHealth())
                    {
                        return SubmitClaimNavigation.PushAsync(new Views.SubmitClaim.Ehc.ClinicSelectionView());
                    }

                    return SubmitClaimNavigation.PushAsync(new Views.SubmitClaim.Ehc.PractitionerSelectionView(true));
                }
                

                return SubmitClaimNavigation.PushAsync(new Views.SubmitClaim.Ehc.PractitionerSelectionView(false));
            }

            return ShowUploadReceipts();
        }
    }
}
