/*
 * First step of the submit-claim flow: the user picks the claimant and answers the Cob yes/no
 * question. The constructor restores earlier answers from the shared SubmitNewClaimState and
 * builds the claimant list from the member summary's dependents plus a record for the member.
 * Every change to the selection or the answer goes through UpdateStateAndUI, which writes it back
 * to shared state and recomputes whether Next is enabled. Next routes by claim type: NonCan goes
 * to benefit type selection, and other types go to an HCSA screen chosen by the risk method.
 */
using System;
using System.Linq;
using QuanoLin.Mobile.ViewModels.SubmitClaim.Hcsa;
using QuanoLin.Mobile.ViewResources.SubmitClaim;
using QuanoLin.Mobile.Views.SubmitClaim;
using QuanoLin.Mobile.Views.SubmitClaim.Hcsa;
using SymeFen.Mobile.Core;
using SymeFen.Mobile.Core.Manager;
using System.Threading.Tasks;
using Xamarin.Forms;
using QuanoLin.Mobile.Models;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim
{
    public class ClaimantSelectionViewModel : SubmitClaimViewModel<ClaimantSelectionViewResources>
    {

        public ClaimantSelectionViewModel()
        {
            // LoadFromState runs before LoadDependents, so Next stays off until the saved
            // dependent is restored, and that setter then re-checks both answers.
            this.NextButtonEnabled = false;
            LoadFromState();
            LoadDependents();
        }

        private DependentObservable _SelectedDependent;
        public DependentObservable SelectedDependent
        {
            get => _SelectedDependent;

            set
            {
                // Clearing the old item's flag keeps only one dependent marked as selected, and
                // choosing the same item again leaves its flag on.
                if ((value != _SelectedDependent) && (_SelectedDependent != null))
                {
                    _SelectedDependent.IsSelected = false;
                }

                if (value != null)
                {
                    value.IsSelected = true;
                }

                this.SetProperty(ref _SelectedDependent, value, nameof(this.SelectedDependent));
                // The choice goes to shared state so later steps can read it, for example the
                // claimant name on the confirmation screen.
                this.ApplicationState.SubmitNewClaimState.SelectedDependent = value;
                this.UpdateStateAndUI();
            }
        }


        private BatchableObservableCollection<DependentObservable> _Dependents;
        public BatchableObservableCollection<DependentObservable> Dependents
        {
            get => _Dependents;

            set => this.SetProperty(ref _Dependents, value, nameof(this.Dependents));
        }

        private bool _CobYesSelected;
        public bool CobYesSelected
        {
            get => _CobYesSelected;

            set
            {
                this.SetProperty(ref _CobYesSelected, value, nameof(this.CobYesSelected));

                // Yes and No exclude each other: setting one true forces the other false with a
                // notification. Setting one false leaves the other untouched, so both can be
                // false.
                if (value == true)
                {
                    this.SetProperty(ref _CobNoSelected, !value, nameof(CobNoSelected));
                }

                this.UpdateStateAndUI();
            }
        }

        private bool _CobNoSelected;
        public bool CobNoSelected
        {
            get => _CobNoSelected;

            set
            {
                this.SetProperty(ref _CobNoSelected, value, nameof(this.CobNoSelected));

                if (value == true)
                {
                    this.SetProperty(ref _CobYesSelected, !value, nameof(this.CobYesSelected));
                }

                this.UpdateStateAndUI();
            }
        }

        #region Commands

        private Command _CobYesTappedCommand;
        public Command CobYesTappedCommand
        {
            get
            {
                return _CobYesTappedCommand ?? (_CobYesTappedCommand = new Command(() =>
                {
                    TrackUserInteractionEvent(nameof(CobYesTappedCommand));

                    // Tapping toggles, so tapping a chosen answer again clears it and sets HasCob
                    // back to null.
                    this.CobYesSelected = !CobYesSelected;
                }));
            }
        }

        private Command _CobNoTappedCommand;
        public Command CobNoTappedCommand
        {
            get
            {
                return _CobNoTappedCommand ?? (_CobNoTappedCommand = new Command(() =>
                {
                    TrackUserInteractionEvent(nameof(CobNoTappedCommand));

                    this.CobNoSelected = !CobNoSelected;
                }));
            }
        }

        private Command _CobQuestionTappedCommand;
        public Command CobQuestionTappedCommand
        {
            get
            {
                return _CobQuestionTappedCommand ?? (_CobQuestionTappedCommand = new Command(async () =>
                {
                    TrackUserInteractionEvent(nameof(CobQuestionTappedCommand));

                    // The explanation view gets a callback that pops itself off the stack.
                    await this.SubmitClaimNavigation.PushAsync(new CobExplanationView(async () =>
                    {
                        await this.SubmitClaimNavigation.PopAsync();
                    }));
                }));
            }
        }

        #endregion


        /// <summary>
        /// Resets the answers for a new claim, and each setter also clears the matching values in
        /// shared state.
        /// </summary>
        internal void NewClaimInitiated()
        {
            this.SelectedDependent = null;
            this.CobNoSelected = false;
            this.CobYesSelected = false;
            this.NextButtonEnabled = false;
        }

        #region Private methods

        private void UpdateStateAndUI()
        {
            // Next needs both an answer and a claimant. For example, Yes with no dependent gives
            // false.
            var isEnabled = _CobNoSelected || _CobYesSelected;
            isEnabled &= (this._SelectedDependent != null);

            this.NextButtonEnabled = isEnabled;

            // HasCob has three states: null when unanswered, true for Yes and false for No.
            if (!_CobNoSelected && !_CobYesSelected)
            {
                this.ApplicationState.SubmitNewClaimState.HasCob = null;
            }
            else
            {
                this.ApplicationState.SubmitNewClaimState.HasCob = CobYesSelected;
            }
        }

        private void LoadFromState()
        {
            // The restored answer goes through the setter, which writes the same value back to
            // shared state.
            if (this.ApplicationState.SubmitNewClaimState.HasCob.HasValue)
            {
                if (this.ApplicationState.SubmitNewClaimState.HasCob.Value)
                {
                    CobYesSelected = true;
                }
                else
                {
                    CobNoSelected = true;
                }
            }
        }

        private void LoadDependents()
        {
            // The member's own entry is built from the summary fields, with its relationship text
            // from resources and an empty status.
            var obs = Dependents = this.ApplicationState.MemberSummary.Dependents.ToObservable(
                             new Data.Models.Dependent()
                             {
                                 BirthDate = this.ApplicationState.MemberSummary.BirthDate,
                                 DepId = this.ApplicationState.MemberSummary.InsuredDependentId,
                                 FirstName = this.ApplicationState.MemberSummary.FirstName,
                                 LastName = this.ApplicationState.MemberSummary.LastName,
                                 MiddleName = this.ApplicationState.MemberSummary.MiddleName,
                                 PatientId = this.ApplicationState.MemberSummary.PatientId,
                                 Relationship = StringResources.PrimaryRelationshipCategoryText,
                                 Status = "",
                             },
                             StringResources);

            if (this.ApplicationState.SubmitNewClaimState.SelectedDependent != null)
            {
                // The match is made by DepId rather than by reference, because shared state may
                // hold an observable from an earlier screen. No match sets null, which also clears
                // the shared selection.
                this.SelectedDependent = obs.FirstOrDefault(t => t.Dependent.DepId == this.ApplicationState.SubmitNewClaimState.SelectedDependent.Dependent.DepId);
            }
        }

        #endregion

        #region Base Methods

        protected override Task NextButtonTappedInternal()
        {
            if (this.ApplicationState.SubmitNewClaimState.ClaimType == Data.Models.SubmitAClaim.ClaimType.NonCan)
            {
                return this.SubmitClaimNavigation.PushAsync(new BenefitTypeSelectionView());
            }
            else
            {
                // HCSA claims chosen on an earlier pass are cleared before an HCSA path starts.
                SubmitNewClaimState.SelectedHcsaClaims = new System.Collections.Generic.List<ClaimObservable>();

                // Risk methods are checked in order, and the first match picks the screen.
                if (this.ApplicationState.SubmitNewClaimState.HcsaClaims.IsUseItOrLoseIt())
                {
                    return this.SubmitClaimNavigation.PushAsync(new UseItLoseItView());
                }

                if (this.ApplicationState.SubmitNewClaimState.HcsaClaims.IsCarryForwardBalance())
                {
                    return this.SubmitClaimNavigation.PushAsync(new CarryForwardBalanceView());
                }

                if (this.ApplicationState.SubmitNewClaimState.HcsaClaims.IsCarryForwardExpense())
                {
                    return this.SubmitClaimNavigation.PushAsync(new CarryForwardExpenseView());
                }

                // Any other risk method shows an alert with its value and stays on this screen.
                return DisplayAlert("TODO", $"HCSA Risk Method {this.ApplicationState.SubmitNewClaimState.HcsaClaims.HCSARiskMethod} is not supported yet");
            }
        }

        #endregion

    }
}
