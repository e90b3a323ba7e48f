/*
 * Base view model for picking the clinic or practitioner for a claim from a grouped list. On
 * construction it queues a download of the previously used clinics into Clinics and restores any
 * selection already held in SubmitNewClaimState. A clinic just added is shown in its own group at
 * the top. Every change of SelectedClinic is written back to SubmitNewClaimState and re-enables or
 * disables Next. Subclasses supply the add, edit and extra-load steps, and Next opens the expenses
 * view that matches the benefit type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using SymeFen.Mobile.Core;
using QuanoLin.Mobile.Views.SubmitClaim;
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Data.Models;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources.SubmitClaim.Ehc;
using Microsoft.AppCenter.Crashes;
using QuanoLin.Mobile.Views.SubmitClaim.Ehc;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim.Ehc
{
    public abstract class SelectionViewModel<T> : SubmitClaimViewModel<T> where T : ClinicSelectionViewResources
    {
        /// <summary>
        /// Defaults to false, so ShowAddNewButton stores false on every assignment until
        /// SetAllowAddPractitioner(true) is called.
        /// </summary>
        bool _allowAddPractitioner;
        bool _ShowUploadImageButton;
        /// <summary>
        /// Starts true, so the button shows until the first assignment to ShowAddNewButton,
        /// whatever _allowAddPractitioner holds.
        /// </summary>
        bool _ShowAddNewButton = true;
        bool _PreviouslyUsedClinicsEmpty;
        ClinicObservable _SelectedClinic;
        BatchableObservableCollection<ClinicObservableGrouped> _Clinics = new BatchableObservableCollection<ClinicObservableGrouped>();
        Command _AddTappedCommand;
        Command<ClinicObservable> _DeleteClinicTappedCommand;
        Command<ClinicObservable> _EditClinicTappedCommand;

        /// <summary>
        /// LoadFromState calls the abstract LoadFromStateInternal here, before the derived
        /// constructor body has run, so overrides cannot rely on anything that body sets.
        /// </summary>
        public SelectionViewModel()
        {
            LoadFromState();
        }

        /// <summary>
        /// This only stores the flag; the current ShowAddNewButton value is not re-evaluated until
        /// it is next assigned.
        /// </summary>
        public void SetAllowAddPractitioner(bool allowAddPractitioner)
        {
            _allowAddPractitioner = allowAddPractitioner;
        }

        //XAML Bound Properties
        public bool ShowUploadImageButton
        {
            get => _ShowUploadImageButton;
            set => SetProperty(ref _ShowUploadImageButton, value);
        }
        public bool ShowAddNewButton
        {
            get => _ShowAddNewButton;
            set
            {
                // With the flag false, setting this to true still stores false, so the button
                // stays hidden.
                if(_allowAddPractitioner)
                {
                    SetProperty(ref _ShowAddNewButton, value);
                }
                else
                {
                    SetProperty(ref _ShowAddNewButton, false);
                }
            }
        }

        public bool PreviouslyUsedClinicsEmpty
        {
            get => _PreviouslyUsedClinicsEmpty;
            set => SetProperty(ref _PreviouslyUsedClinicsEmpty, value);
        }

        public ClinicObservable SelectedClinic
        {
            get => _SelectedClinic;
            set
            {
                // The previous clinic is unmarked only when a different one replaces it, so at
                // most one item in the list shows as selected.
                if (value != _SelectedClinic && _SelectedClinic != null)
                {
                    _SelectedClinic.IsSelected = false;
                }

                if (value != null)
                {
                    value.IsSelected = true;
                }

                SetProperty(ref _SelectedClinic, value);
                SubmitNewClaimState.SelectedClinic = value;
                // Reset first so that a null selection, or a clinic not found among the previous
                // clinics, leaves the flag false.
                SubmitNewClaimState.IsPreviouslyUsedClinic = false;

                if (_SelectedClinic != null)
                {
                    // A clinic counts as previously used when a clinic with the same ClinicId is
                    // in the previous group; a missing group gives false through ?? false.
                    SubmitNewClaimState.IsPreviouslyUsedClinic = PreviousClinicGroup?.Clinics?.Any(t => { return ((Practitioners)t.Clinic).ClinicId == ((Practitioners)_SelectedClinic.Clinic).ClinicId; }) ?? false;
                }

                // Runs after the state has been written, so overrides see the new selection in
                // SubmitNewClaimState.
                UpdateStateAndUI();
            }
        }

        public BatchableObservableCollection<ClinicObservableGrouped> Clinics
        {
            get => _Clinics;
            set => SetProperty(ref _Clinics, value);
        }


        //BIND: Command
        public Command AddTappedCommand
        {
            get
            {
                // Created on first access and cached, so every binding gets the same Command
                // instance.
                return _AddTappedCommand
                    ?? (_AddTappedCommand = new Command(async () =>
                    {
                        TrackUserInteractionEvent(nameof(AddTappedCommand));
                        await AddTappedInternal();
                    }));
            }
        }

        //BIND: Command<ClinicObservable>
        public Command<ClinicObservable> DeleteClinicTappedCommand
        {
            get
            {
                return _DeleteClinicTappedCommand
                    ?? (_DeleteClinicTappedCommand = new Command<ClinicObservable>(async (clinic) =>
                    {
                        TrackUserInteractionEvent(nameof(DeleteClinicTappedCommand));
                        //Confirm the delete
                        if (await DisplayYesNo(StringResources.GetCommonField("deleteConfirmationTitle"), StringResources.GetNonPropertyField("deleteConfirmation")))
                        {
                            await DeleteClinic(clinic);
                        }
                    }));
            }
        }

        //BIND: Command<ClinicObservable>
        public Command<ClinicObservable> EditClinicTappedCommand
        {
            get
            {
                return _EditClinicTappedCommand
                    ?? (_EditClinicTappedCommand = new Command<ClinicObservable>(async (clinic) =>
                    {
                        TrackUserInteractionEvent(nameof(EditClinicTappedCommand));
                        await EditTappedInternal(clinic);
                    }));
            }
        }

        protected abstract Task AddTappedInternal();
        protected abstract Task EditTappedInternal(ClinicObservable clinic);

        //==================================
        //Common Implementation
        void LoadFromState()
        {
            Title = CategoryName;
            // Next stays disabled until a clinic is selected, through UpdateStateAndUI.
            NextButtonEnabled = false;

            // The load is queued on the main thread and not awaited, so LoadFromStateInternal
            // below can run before the clinics have arrived.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await LoadClinics();

                if (SubmitNewClaimState.SelectedClinic != null)
                {
                    if (!SubmitNewClaimState.SelectedClinic.IsNew)
                    {
                        // Restores an existing selection by matching ClinicId in the previous
                        // group; if the group is missing or has no match, the ?. chain sets
                        // SelectedClinic to null.
                        SelectedClinic = Clinics.FirstOrDefault(t => { return t.Type == ClinicObservableGroupedType.PreviousClinics; })
                            ?.FirstOrDefault(t => { return ((Practitioners)t.Clinic).ClinicId == ((Practitioners)SubmitNewClaimState.SelectedClinic.Clinic).ClinicId; });
                    }
                    else
                    {
                        //This is a clinic in the ApplicationState that has just been added, lets simulate the api response
                        ShowNewClinic(SubmitNewClaimState.SelectedClinic);
                    }
                }

            });
            LoadFromStateInternal();
        }


        async Task LoadClinics()
        {
            IsBusy = true;
            LoadingMessage = string.Format(StringResources.GetLoadingMessage("clinicsLoading"), CategoryName);

            try
            {
                List<Clinic> clinics = await ApiServicesManager.Default.ClinicsApiService.GetClinics(CategorySelected);
                // The finally block still clears IsBusy after this early return. Clear also
                // removes any group already in the list.
                if (clinics.Count == 0) //If there are no clinics currently and no new clinic has been added, the submit new claim view will display the add new practitioner button
                {
                    PreviouslyUsedClinicsEmpty = true;
                    Clinics.Clear();
                    return;
                }

                // Every loaded clinic can be deleted, and whether it can be edited comes from
                // LoadedClinicsEditible.
                ClinicObservableGrouped previousClinicObservable = new ClinicObservableGrouped(clinics.Select(t => { return new ClinicObservable(t) { IsDeletable = true, IsEditable = LoadedClinicsEditible }; }), StringResources.PreviousClinicSectionText);
                Clinics.Add(previousClinicObservable);
            }
            catch (ApiException apiEx)
            {
                // The delegate handed to HandleApiException starts LoadClinics again without
                // awaiting it.
                HandleApiException(apiEx, () => { _ = LoadClinics(); }, null);
            }
            catch (Exception ex)
            {
                await DisplayAlert("Submit Claim Error", $"Unable to download clinics, following error occured and has been logged.\r\nError:{ex.Message}");
                Crashes.TrackError(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }


        protected internal void ShowNewClinic(ClinicObservable clinic)
        {
            string title = string.Format(StringResources.NewClinicSectionText, CategoryName);
            // Inserted at index 0 so the new clinic's group appears above the previous clinics
            // group that LoadClinics appends.
            Clinics.Insert(0, new ClinicObservableGrouped(new BatchableObservableCollection<ClinicObservable>() { clinic }, title) { Type = ClinicObservableGroupedType.NewClinics });

            // Assigning through the property runs the selection logic, writes the state and
            // enables Next.
            SelectedClinic = clinic;           
            PreviouslyUsedClinicsEmpty = false;
            ShowAddNewButton = false;
        }

        protected virtual void UpdateStateAndUI()
        {
            // Next is enabled only while some clinic is selected; overrides can add further
            // conditions.
            NextButtonEnabled = SelectedClinic != null;
        }

        protected abstract void LoadFromStateInternal();

        /// <summary>
        /// Subclasses override this to make the downloaded clinics read-only.
        /// </summary>
        protected virtual bool LoadedClinicsEditible => true;

        protected async Task DeleteClinic(ClinicObservable clinic)
        {
            // Clinics not marked deletable are ignored without any prompt or message.
            if (clinic.IsDeletable)
            {
                // A new clinic exists only locally, so it is removed from the list without an API
                // call and the add button is offered again, still subject to
                // _allowAddPractitioner.
                if (clinic.IsNew)
                {
                    SelectedClinic = null;
                    PreviouslyUsedClinicsEmpty = false;
                    ShowAddNewButton = true;

                    var newClinicGroup = Clinics.FirstOrDefault(t => { return t.Type == ClinicObservableGroupedType.NewClinics; });
                    if (newClinicGroup != null)
                        Clinics.Remove(newClinicGroup);
                }
                else
                {
                    IsBusy = true;
                    LoadingMessage = "";

                    try
                    {
                        // The item is removed from the list only after the API delete has returned
                        // without throwing, so a failed delete leaves the list unchanged.
                        await ApiServicesManager.Default.ClinicsApiService.DeleteClinic(clinic.Clinic);

                        ClinicObservableGrouped previousClusterGroup = Clinics.FirstOrDefault(t => { return t.Type == ClinicObservableGroupedType.PreviousClinics; });
                        if (previousClusterGroup != null)
                            previousClusterGroup.Remove(clinic);

                        SelectedClinic = null;
                    }
                    catch (ApiException apiEx)
                    {
                        // The delegate handed to HandleApiException retries the same delete
                        // without awaiting it.
                        HandleApiException(apiEx, () => { _ = DeleteClinic(clinic); }, null);
                    }
                    catch (Exception ex)
                    {
                        await DisplayAlert("Submit Claim Error", $"Unable to delete clinic, following error occured and has been logged.\r\nError:{ex.Message}");
                        Crashes.TrackError(ex);
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                }
            }
        }


        protected override Task NextButtonTappedInternal()
        {
            // Extended health care goes to EhcExpensesView and drug to DrugExpensesView; every
            // other benefit type goes to DentalExpensesView.
            if (SubmitNewClaimState.SelectedBenefit.BenefitType.IsExtendedHealthCare())
            {
                return SubmitClaimNavigation.PushAsync(new EhcExpensesView());
            }
            else if (SubmitNewClaimState.SelectedBenefit.BenefitType.IsDrug())
            {
                return SubmitClaimNavigation.PushAsync(new DrugExpensesView());
            }
            else
            {
                return SubmitClaimNavigation.PushAsync(new DentalExpensesView());
            }
        }


        /// <summary>
        /// English name sent to GetClinics: the service category's name for extended health care,
        /// otherwise the benefit type's own name.
        /// </summary>
        protected string CategorySelected
        {
            get
            {
                if (SubmitNewClaimState.SelectedBenefit.BenefitType.IsExtendedHealthCare())
                {
                    return SubmitNewClaimState.SelectedServiceType.BenefitCategory.NameEnglish;
                }

                return SubmitNewClaimState.SelectedBenefit.BenefitType.NameEnglish;
            }
        }
        /// <summary>
        /// Display name used for the title and messages: the service category name for extended
        /// health care, otherwise the drug or dental resource text.
        /// </summary>
        protected string CategoryName
        {
            get
            {
                if (SubmitNewClaimState.SelectedBenefit.BenefitType.IsExtendedHealthCare())
                {
                    return SubmitNewClaimState.SelectedServiceType.BenefitCategory.Name;
                }
                else if (SubmitNewClaimState.SelectedBenefit.BenefitType.IsDrug())
                {
                    return StringResources.GetNonPropertyField("DrugText");
                }
                return StringResources.GetNonPropertyField("DentalText");
            }
        }

        /// <summary>
        /// Each of these returns the first group of its type, or null when no such group is in
        /// Clinics.
        /// </summary>
        protected ClinicObservableGrouped NewClinicGroup => Clinics.FirstOrDefault(t => { return t.Type == ClinicObservableGroupedType.NewClinics; });
        protected ClinicObservableGrouped PreviousClinicGroup => Clinics.FirstOrDefault(t => { return t.Type == ClinicObservableGroupedType.PreviousClinics; });
        protected ClinicObservableGrouped SearchedClinicGroup => Clinics.FirstOrDefault(t => { return t.Type == ClinicObservableGroupedType.SearchedClinics; });
    }
}
