/*
 * Base view model for a modal form that collects one expense line item of type TItem. Concrete
 * forms supply three hooks: SetItemToEditInternal fills the fields from an existing item,
 * ValidateInternal adds their own checks, and CreateLineItem builds the result. The Add command
 * runs the shared service date and COB checks, then the subclass checks, and hands a new item to
 * AddCallBack only if every check passes. While an existing item is being loaded, validation is
 * held back so the form does not judge half-filled data.
 */
using System;
using Xamarin.Forms;
using SymeFen.Mobile.Controls;
using QuanoLin.Data.Models;
using QuanoLin.Mobile.ViewResources.SubmitClaim;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim
{
    /// <summary>
    /// Base class for the different add expense modals 
    /// 
    /// Kept as a class instead of an interface to reduce code duplication
    /// </summary>
    public abstract class AddExpenseViewModel<TViewResources, TItem> : ViewModel<TViewResources>
        where TViewResources : SymeFen.Mobile.Core.ViewResources
        where TItem : new()
    {
        /// <summary>
        /// True only while SetItemToEditInternal runs. Validate checks it and returns false during
        /// that time.
        /// </summary>
        bool _loadingFromEdit;

        public DateTime MinimumConfigDate { get; set; } = AppSettings.MinDateTimeForFilters;
        /// <summary>
        /// Captured once, when the view model is constructed, so it does not move forward while the
        /// modal stays open.
        /// </summary>
        public DateTime MaximumDate { get; set; } = DateTime.Now;

        /// <summary>
        /// Called only from SetItemToEdit with a non-null item, while _loadingFromEdit is true.
        /// </summary>
        protected abstract void SetItemToEditInternal(TItem item);
        protected abstract bool ValidateInternal();
        protected abstract TItem CreateLineItem();

        string _ServiceDate = "";
        Validation _ServiceDateValidation;

        bool _HasCob;

        // currency obj
        string _CobAmount = "0".ToCurrency(2);

        Validation _CobAmountValidation;

        /// <summary>
        /// HasCob starts from the shared claim state only when that state holds a value. Otherwise
        /// it stays false.
        /// </summary>
        public AddExpenseViewModel()
        {
            if (ApplicationState.SubmitNewClaimState.HasCob.HasValue)
                HasCob = ApplicationState.SubmitNewClaimState.HasCob.Value;

            _ServiceDate = "";
        }

        public bool LoadingFromEdit => _loadingFromEdit;

        public Action CancelCallback { get; set; }
        public Action<TItem> AddCallBack { get; set; }


        public string ServiceDate
        {
            get { return _ServiceDate; }
            set { SetProperty(ref _ServiceDate, value); }
        }

        public Validation ServiceDateValidation
        {
            get { return _ServiceDateValidation; }
            set { SetProperty(ref _ServiceDateValidation, value); }
        }

        public bool HasCob
        {
            get { return _HasCob; }
            set { SetProperty(ref _HasCob, value); }
        }

        public string CobAmount
        {
            get { return _CobAmount; }
            // OnCobChanged runs after every assignment, including one that leaves the value
            // unchanged.
            set { SetProperty(ref _CobAmount, value); OnCobChanged(); }
        }

        public Validation CobAmountValidation
        {
            get { return _CobAmountValidation; }
            set { SetProperty(ref _CobAmountValidation, value); }
        }

        Command _CancelTappedCommand;

        public Command CancelTappedCommand => _CancelTappedCommand ?? (_CancelTappedCommand = new Command(() =>
        {
            TrackUserInteractionEvent();
            CancelCallback?.Invoke();
        }));

        Command _AddTappedCommand;

        public Command AddTappedCommand => _AddTappedCommand ?? (_AddTappedCommand = new Command(() =>
        {
            TrackUserInteractionEvent("Command");
            // Because of the null-conditional call, CreateLineItem is not evaluated at all when
            // AddCallBack is null.
            if (Validate())
            {
                AddCallBack?.Invoke(CreateLineItem());
            }
        }));

        /// <summary>
        /// executed when the Add form is loaded with existing item data
        /// </summary>
        public void SetItemToEdit(TItem item)
        {
            // A null item is ignored, and the title stays unchanged.
            if (item != null)
            {
                try
                {
                    _loadingFromEdit = true;
                    Title = StringResources.GetNonPropertyField("titleEdit");
                    SetItemToEditInternal(item);
                }
                finally
                {
                    // The flag is reset even if the subclass throws, so later Add taps can still
                    // validate.
                    _loadingFromEdit = false;
                }
            }
        }

        /// <summary>
        /// override ValidateInternal to add custom validation rules for each item type
        /// </summary>
        protected bool Validate()
        {
            // get fires last line - data not ready
            if (_loadingFromEdit) return false;

            bool isSuccess = true;

            // The lambda returns true when the field is invalid. Using &= instead of && still
            // evaluates every check after a failure, so each field can show its own error at once.
            isSuccess &= PerformFieldValidation(() => string.IsNullOrEmpty(ServiceDate), "ServiceDateError", v => ServiceDateValidation = v);

            // The COB amount is checked only when HasCob is true. An invalid amount does not block
            // Add while COB is off.
            if (HasCob)
            {
                isSuccess &= PerformFieldValidation(() => !CobAmount.IsValidCurrency(), "CobAmountError", v => CobAmountValidation = v);
            }

            // Subclass rules always run, even when the shared checks have already failed.
            isSuccess &= ValidateInternal();

            return isSuccess;
        }

        /// <summary>
        /// Hook that subclasses can override to react to edits of CobAmount. The base version does
        /// nothing.
        /// </summary>
        protected virtual void OnCobChanged()
        {

        }
    }
}
