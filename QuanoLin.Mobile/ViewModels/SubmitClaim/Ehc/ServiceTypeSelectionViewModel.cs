/*
 * Lets the user choose one extended health care service type for a claim. The constructor disables
 * Next, loads the choices from the selected benefit type in state and restores an earlier choice
 * by category code. The SelectedServiceType setter keeps the items' IsSelected flags, the state's
 * SelectedServiceType and the Next button in step. Tapping Next clears the clinic and line-item
 * state before pushing SubmissionTypeSelectionView.
 */
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources.SubmitClaim.Ehc;
using QuanoLin.Mobile.Views.SubmitClaim;
using SymeFen.Mobile.Core;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim.Ehc
{
    public class ServiceTypeSelectionViewModel : SubmitClaimViewModel<ServiceTypeSelectionViewResources>
    {
        public ServiceTypeSelectionViewModel()
        {
            NextButtonEnabled = false;
            // Next starts disabled; LoadFromState may restore a selection, and the setter then
            // enables Next again.
            LoadFromState();
        }

        private BenefitCategoryObservable _SelectedServiceType;

        public BenefitCategoryObservable SelectedServiceType
        {
            get => _SelectedServiceType;
            set
            {

                // The previous item is deselected only if there was one and the new value differs
                // from it.
                if (value != SelectedServiceType && _SelectedServiceType != null)
                {
                    _SelectedServiceType.IsSelected = false;
                    UpdateListForIosAfterItemSelected(_SelectedServiceType);
                }

                if (value != null)
                {
                    value.IsSelected = true;
                    if (SelectedServiceType != value)
                    {
                        UpdateListForIosAfterItemSelected(value);
                    }
                }

                // The state is written even for null, so clearing the selection also clears the
                // state and disables Next.
                this.SetProperty(ref _SelectedServiceType, value);
                this.SubmitNewClaimState.SelectedServiceType = value;
                UpdateStateAndUI();
            }
        }

        private void UpdateListForIosAfterItemSelected(BenefitCategoryObservable item)
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                // Only on iOS, the item is removed and re-inserted at the same index so the list
                // redraws it with its new IsSelected value; other platforms skip this.
                var index = ServiceTypes.IndexOf(item);
                ServiceTypes.RemoveAt(index);
                ServiceTypes.Insert(index, item);
            }
        }

        private BatchableObservableCollection<BenefitCategoryObservable> _ServiceTypes;

        public BatchableObservableCollection<BenefitCategoryObservable> ServiceTypes
        {
            get => _ServiceTypes;
            set => this.SetProperty(ref _ServiceTypes, value);
        }

        private bool _DisplayServiceTypeMessage = true;

        public bool DisplayServiceTypeMessage
        {
            get => _DisplayServiceTypeMessage;
            set => this.SetProperty(ref _DisplayServiceTypeMessage, value);
        }

        private Command _UploadImageTappedCommand;

        public Command UploadImageTappedCommand =>
            _UploadImageTappedCommand ?? (_UploadImageTappedCommand = new Command(async () =>
            {
                TrackUserInteractionEvent(nameof(UploadImageTappedCommand));

                // Captures the current top page first, so it can be removed from the stack once
                // the upload screen has been shown.
                var commonListingPage = SubmitClaimNavigation.NavigationStack.Last();
                await ShowUploadReceipts();
                SubmitClaimNavigation.RemovePage(commonListingPage);
            }));

        private Command _DismissTappedCommand;

        public Command DismissTappedCommand =>
            _DismissTappedCommand ?? (_DismissTappedCommand = new Command(() =>
            {
                TrackUserInteractionEvent(nameof(DismissTappedCommand));

                DisplayServiceTypeMessage = false;
                // Stored in state, so LoadFromState hides the message again the next time this
                // view model is created.
                this.ApplicationState.SubmitNewClaimState.UserDismissedServiceType = true;
            }));

        private void UpdateStateAndUI()
        {
            NextButtonEnabled = _SelectedServiceType != null;
        }

        private void LoadFromState()
        {
            ServiceTypes = ApplicationState.SubmitNewClaimState.SelectedBenefit.BenefitType.ExtendedHealthCareTypes.ToObservable(StringResources);
            // The earlier choice is matched by CategoryCode rather than by reference against the
            // newly loaded ServiceTypes list.
            if (SubmitNewClaimState.SelectedServiceType != null)
                SelectedServiceType = ServiceTypes.FirstOrDefault(t => t.BenefitCategory.CategoryCode == SubmitNewClaimState.SelectedServiceType.BenefitCategory.CategoryCode);

            if (SubmitNewClaimState.UserDismissedServiceType)
            {
                // Writes the backing field directly, bypassing the property setter during
                // construction.
                this._DisplayServiceTypeMessage = false;
            }
        }

        protected override async Task NextButtonTappedInternal()
        {
            // Picking a service type here resets the clinic and both line-item lists in state.
            // EhcExpensesViewModel then starts from an empty collection when its list is null.
            SubmitNewClaimState.SelectedClinic = null;
            SubmitNewClaimState.ExtendedHealthCareLineItems = null;
            SubmitNewClaimState.DrugClaimLineItems = null;

            await SubmitClaimNavigation.PushAsync(new SubmissionTypeSelectionView());
        }
    }
}
