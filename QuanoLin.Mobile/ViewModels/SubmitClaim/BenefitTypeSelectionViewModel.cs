/*
 * Lists the benefit types held in application state and moves the claim flow forward as soon as
 * one is picked. The SelectedBenefit setter writes the choice into the shared claim state and
 * clears the clinic and service-type choices tied to the previous benefit. It then queues
 * NextButtonTappedInternal on the main thread. That method branches on the benefit: dental asks
 * about an accident first, extended health care goes to service-type selection, and every other
 * type goes to submission-type selection.
 */
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim
{
    using Models;
    using SymeFen.Mobile.Core;
    using System;
    using System.Threading.Tasks;
    using ViewResources.SubmitClaim;
    using Views.SubmitClaim;

    public class BenefitTypeSelectionViewModel : SubmitClaimViewModel<BenefitTypeSelectionViewResources>
    {
        private BatchableObservableCollection<BenefitTypeObservable> _BenefitTypeItems;
        public BatchableObservableCollection<BenefitTypeObservable> BenefitTypeItems
        {
            get => _BenefitTypeItems;
            set => SetProperty(ref _BenefitTypeItems, value);
        }

        private BenefitTypeObservable _SelectedBenefit;
        public BenefitTypeObservable SelectedBenefit
        {
            get => _SelectedBenefit;
            set
            {
                SetProperty(ref _SelectedBenefit, value);
                ApplicationState.SubmitNewClaimState.SelectedBenefit = value;
                SubmitNewClaimState.SelectedClinic = null;
                SubmitNewClaimState.IsPreviouslyUsedClinic = false;
                this.SubmitNewClaimState.SelectedServiceType = null;
                // Navigation is queued rather than awaited because a property setter cannot await.
                // It is marshalled to the main thread because it pushes pages and shows a dialog.
                Task.Factory.StartNew(() =>
                {
                    Device.BeginInvokeOnMainThread(async () => await NextButtonTappedInternal());
                });
            }
        }

        public BenefitTypeSelectionViewModel()
        {
            // The next button starts disabled because picking a benefit navigates on its own.
            NextButtonEnabled = false; 
            BenefitTypeItems = this.ApplicationState.BenefitTypes.ToObservable();
        }

        protected override async Task NextButtonTappedInternal()
        {
            SubmitNewClaimState.SelectedServiceType = null;
            if (SelectedBenefit.BenefitType.IsDental())
            {
                // A yes answer leads to the dental accident page, and a no leads to
                // submission-type selection.
                if (await DisplayYesNo("", StringResources.GetNonPropertyField("DentalAccidentQuestion")))
                {
                    await SubmitClaimNavigation.PushAsync(new DentalAccidentView());
                }
                else
                {
                    await SubmitClaimNavigation.PushAsync(new SubmissionTypeSelectionView());
                }

            }
            else
            {
                if (SelectedBenefit.BenefitType.IsExtendedHealthCare())
                {
                    await SubmitClaimNavigation.PushAsync(new Views.SubmitClaim.Ehc.ServiceTypeSelectionView());
                }
                else
                {
                    await SubmitClaimNavigation.PushAsync(new SubmissionTypeSelectionView());
                }
            }
        }
    }
}
