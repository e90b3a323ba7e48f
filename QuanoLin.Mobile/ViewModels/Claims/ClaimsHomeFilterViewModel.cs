/*
 * Edits a copy of a claims filter. The pickers are filled with labels from
 * ApplicationState.ClaimsFilters, and setting CurrentFilter turns the filter's ids into selected
 * labels. Applying turns those labels back into ids and writes them into that same CurrentFilter
 * object. Start and end dates are text in DefaultDateFormat under the current culture, and each
 * limits the other's picker through StartMaximumDate and EndMinimumDate. Apply runs Validate
 * before handing the filter to ApplyCallback, while reset only calls ResetCallback. CurrentFilter
 * must therefore be set before apply is used.
 */
using QuanoLin.Data.Models;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources;
using SymeFen.Mobile.Controls;
using SymeFen.Mobile.Core;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels.Claims
{
    public class ClaimsHomeFilterViewModel : ViewModel<ClaimsHomeFilterViewResources>
    {
        public DateTime MinimumConfigDate { get; set; } = AppSettings.MinDateTimeForFilters;

        private DateTime _StartMaximumDate = DateTime.Now;
        private DateTime _EndMaximumDate = DateTime.Now;
        /// <summary>
        /// MinValue leaves the end date with no lower bound until a start date is chosen.
        /// </summary>
        private DateTime _EndMinimumDate = DateTime.MinValue;

        public ClaimsHomeFilterViewModel() : base()
        {
            // Drops the "All"/"tout" catch-all entries, compared without regard to case, from the
            // member and benefit choices. Statuses are handled differently below.
            AvailableMembers = ApplicationState.ClaimsFilters.Patient.Where(t => !t.Label.Equals("All", StringComparison.OrdinalIgnoreCase) && !t.Label.Equals("tout", StringComparison.OrdinalIgnoreCase)).Select(t => t.Label).ToList();
            AvailableBenefits = ApplicationState.ClaimsFilters.Benefits.Where(t => !t.Label.Equals("All", StringComparison.OrdinalIgnoreCase) && !t.Label.Equals("tout", StringComparison.OrdinalIgnoreCase)).Select(t => t.Label).ToList();
            AvailableStatuses = ApplicationState.ClaimsFilters.Statuses.Select(t => t.Label).ToList();
            // Removes the status at position 1 by index, not by label. The list needs at least two
            // entries or RemoveAt throws ArgumentOutOfRangeException.
            AvailableStatuses.RemoveAt(1);
        }

        public DateTime StartMaximumDate
        {
            get => _StartMaximumDate;
            set => SetProperty(ref _StartMaximumDate, value);
        }
        public DateTime EndMaximumDate
        {
            get => _EndMaximumDate;
            set => SetProperty(ref _EndMaximumDate, value);
        }
        public DateTime EndMinimumDate
        {
            get => _EndMinimumDate;
            set => SetProperty(ref _EndMinimumDate, value);
        }

        private ClaimFilterDetails _CurrentFilter;
        public ClaimFilterDetails CurrentFilter
        {
            get => _CurrentFilter;
            set
            {
                // Raises no change notification for CurrentFilter itself; instead it copies the
                // filter into the bound Selected* properties. A null value throws when its ids are
                // read.
                _CurrentFilter = value;
                // An id with no matching entry yields a null label through
                // FirstOrDefault()?.Label.
                SelectedMember = ApplicationState.ClaimsFilters.Patient.Where(t => t.Id == value.DependentId).FirstOrDefault()?.Label;
                SelectedBenefit = ApplicationState.ClaimsFilters.Benefits.Where(t => t.Id == value.BenefitId).FirstOrDefault()?.Label;
                SelectedStatus = ApplicationState.ClaimsFilters.Statuses.Where(t => t.Id == value.ClaimStatus).FirstOrDefault()?.Label;
                SelectedReceiptsOnly = value.ReceiptsOnly;
            }
        }

        public Action<ClaimFilterDetails> ApplyCallback { get; set; }
        public Action ResetCallback { get; set; }

        public List<string> AvailableMembers { get; set; }
        public List<string> AvailableBenefits { get; set; }
        public List<string> AvailableStatuses { get; set; }

        private string _SelectedMember = "";
        public string SelectedMember
        {
            get => _SelectedMember;
            set => SetProperty(ref _SelectedMember, value);
        }
        private string _SelectedBenefit = "";
        public string SelectedBenefit
        {
            get => _SelectedBenefit;
            set => SetProperty(ref _SelectedBenefit, value);
        }

        private bool _SelectedReceiptsOnly;
        public bool SelectedReceiptsOnly
        {
            get => _SelectedReceiptsOnly;
            set => SetProperty(ref _SelectedReceiptsOnly, value);
        }

        private string _SelectedStatus = "";
        public string SelectedStatus
        {
            get => _SelectedStatus;
            set => SetProperty(ref _SelectedStatus, value);
        }

        private string _SelectedStartDate;
        public string SelectedStartDate
        {
            get => _SelectedStartDate;
            set
            {
                SetProperty(ref _SelectedStartDate, value);
                // An empty string removes the end date's lower bound. Text that does not match the
                // format, including null, leaves the previous bound in place.
                if (SelectedStartDate == "")
                {
                    EndMinimumDate = DateTime.MinValue;
                }
                else if (DateTime.TryParseExact(SelectedStartDate, DefaultDateFormat, LocalizationService.CurrentCultureInfo, DateTimeStyles.AssumeLocal, out var result))
                {
                    // A start date of 5 March makes 5 March the earliest end date the picker
                    // allows.
                    EndMinimumDate = result;
                }
            }
        }

        private Validation _SelectedStartDateValidation;
        public Validation SelectedStartDateValidation
        {
            get => _SelectedStartDateValidation;
            set => SetProperty(ref _SelectedStartDateValidation, value);
        }

        private string _SelectedEndDate;
        public string SelectedEndDate
        {
            get => _SelectedEndDate;
            set
            {
                SetProperty(ref _SelectedEndDate, value);
                if (SelectedEndDate == "")
                {
                    // Clearing the end date caps the start at today's date. The initial cap was
                    // DateTime.Now, which includes the time.
                    StartMaximumDate = DateTime.Today;
                }
                else if (DateTime.TryParseExact(SelectedEndDate, DefaultDateFormat, LocalizationService.CurrentCultureInfo, DateTimeStyles.AssumeLocal, out var result))
                {
                    StartMaximumDate = result;
                }
            }
        }

        private Validation _SelectedEndDateValidation;
        public Validation SelectedEndDateValidation
        {
            get => _SelectedEndDateValidation;
            set => SetProperty(ref _SelectedEndDateValidation, value);
        }

        private Command _FilterAppliedTappedCommand;
        public Command FilterAppliedTappedCommand
        {
            get
            {
                return _FilterAppliedTappedCommand ?? (_FilterAppliedTappedCommand = new Command((obj) =>
                {
                    TrackUserInteractionEvent(nameof(FilterAppliedTappedCommand));
                    // On failure the callback is skipped, and the errors stay in the two date
                    // Validation properties for the view to show.
                    if (Validate())
                    {
                        ApplyCallback?.Invoke(ComposeNewFilter());
                    }
                }));
            }
        }

        private Command _ResetFilterTappedCommand;
        public Command ResetFilterTappedCommand
        {
            get
            {
                return _ResetFilterTappedCommand ?? (_ResetFilterTappedCommand = new Command((obj) =>
                {
                    TrackUserInteractionEvent(nameof(ResetFilterTappedCommand));
                    ResetCallback?.Invoke();
                }));
            }
        }

        /// <summary>
        /// Mutates and returns the same _CurrentFilter instance rather than a new object.
        /// </summary>
        private ClaimFilterDetails ComposeNewFilter()
        {
            // Each selected label must match an entry exactly, since Equals here is
            // case-sensitive. Otherwise First throws InvalidOperationException.
            _CurrentFilter.BenefitId = ApplicationState.ClaimsFilters.Benefits.First(t => t.Label.Equals(SelectedBenefit)).Id;
            _CurrentFilter.DependentId = ApplicationState.ClaimsFilters.Patient.First(t => t.Label.Equals(SelectedMember)).Id;
            _CurrentFilter.ClaimStatus = ApplicationState.ClaimsFilters.Statuses.First(t => t.Label.Equals(SelectedStatus)).Id;
            _CurrentFilter.ReceiptsOnly = SelectedReceiptsOnly;

            // A parsed date replaces StartDate. Empty or null text restores the default from a
            // fresh ClaimFilterDetails. Non-empty text that fails to parse leaves the previous
            // StartDate unchanged. The end date below follows the same rules.
            if (DateTime.TryParseExact(SelectedStartDate, DefaultDateFormat, LocalizationService.CurrentCultureInfo, DateTimeStyles.AssumeLocal, out var fromDeserialize))
            {
                _CurrentFilter.StartDate = fromDeserialize;
            }
            else if (string.IsNullOrEmpty(SelectedStartDate))
            {
                _CurrentFilter.StartDate = new ClaimFilterDetails().StartDate;
            }
            if (DateTime.TryParseExact(SelectedEndDate, DefaultDateFormat, LocalizationService.CurrentCultureInfo, DateTimeStyles.AssumeLocal, out var toDeserialize))
            {
                _CurrentFilter.EndDate = toDeserialize;
            }
            else if (string.IsNullOrEmpty(SelectedEndDate))
            {
                _CurrentFilter.EndDate = new ClaimFilterDetails().EndDate;
            }

            return _CurrentFilter;
        }

        /// <summary>
        /// Returns true whenever either date is empty or fails to parse, so only a complete pair of
        /// dates is checked.
        /// </summary>
        protected bool Validate()
        {
            var result = true;

            if (!string.IsNullOrEmpty(SelectedEndDate) && !string.IsNullOrEmpty(SelectedStartDate) && DateTime.TryParseExact(SelectedStartDate, DefaultDateFormat, LocalizationService.CurrentCultureInfo, DateTimeStyles.AssumeLocal, out var fromDate) && DateTime.TryParseExact(SelectedEndDate, DefaultDateFormat, LocalizationService.CurrentCultureInfo, DateTimeStyles.AssumeLocal, out var toDate))
            {
                // Both fields get the same ordering check, so they are marked together. The &=
                // keeps result false once any check fails, and both checks still run.
                result &= PerformFieldValidation(() => fromDate > toDate, "StartDateError", v => SelectedStartDateValidation = v);
                result &= PerformFieldValidation(() => fromDate > toDate, "EndDateError", v => SelectedEndDateValidation = v);
            }

            return result;
        }
    }
}
