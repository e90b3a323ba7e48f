/*
 * Abstract base for profile change screens that need the current password. The save command checks
 * that the password is present and validates the subclass fields, and it calls SaveInternal only
 * when all of these pass. On success it runs DoneCallback or pops the page, and cancel runs
 * CancelCallback or pops.
 */
using System;
using System.Threading.Tasks;
using QuanoLin.Mobile.ViewResources.Account;
using SymeFen.Mobile.Controls;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels.Account
{
    public abstract class UpdateProfileViewModel<T> : ViewModel<T> where T : UpdateProfileViewResources
    {
        private string _CurrentPassword = "";
        public string CurrentPassword
        {
            get { return _CurrentPassword; }
            set
            {
                SetProperty(ref _CurrentPassword, value);
                // The show-password toggle appears only while text is entered; a null value
                // compares false and hides it.
                HideTogglePassword = _CurrentPassword?.Length > 0;
            }
        }

        Validation _PasswordValidation;
        public Validation PasswordValidation
        {
            get { return _PasswordValidation; }
            // CurrentPasswordValidation is an alias, so bindings on it are told to refresh too.
            set { SetProperty(ref _PasswordValidation, value, onChanged: () => OnPropertyChanged(nameof(CurrentPasswordValidation))); }
        }

        public Validation CurrentPasswordValidation => PasswordValidation;

        bool _HidePassword = true;
        public bool HidePassword
        {
            get { return _HidePassword; }
            set { SetProperty(ref _HidePassword, value); }
        }

        bool _HideTogglePassword = true;
        public bool HideTogglePassword
        {
            get { return _HideTogglePassword; }
            set { SetProperty(ref _HideTogglePassword, value); }
        }

        public Action DoneCallback { get; set; }

        public Action CancelCallback { get; set; }

        Command _SaveTappedCommand;
        /// <summary>
        /// Created once on first access and reused afterwards.
        /// </summary>
        public Command SaveTappedCommand => _SaveTappedCommand ?? (_SaveTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent(nameof(SaveTappedCommand));

            var valid = PerformFieldValidation(() => string.IsNullOrEmpty(CurrentPassword), "noPassword", v => PasswordValidation = v);
            // Compound assignment always runs ValidateInternal, so its field errors show even when
            // the password check failed.
            valid &= ValidateInternal();

            if (valid && await SaveInternal())
            {
                if (DoneCallback != null)
                {
                    DoneCallback();
                }
                else
                {
                    await Navigation.PopAsync();
                }
            }
        }));

        Command _CancelTappedCommand;
        public Command CancelTappedCommand => _CancelTappedCommand ?? (_CancelTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent(nameof(CancelTappedCommand));

            if (CancelCallback != null)
            {
                CancelCallback();
            }
            else
            {
                await Navigation.PopAsync();
            }
        }));

        /// <summary>
        /// Returns true when saved, which triggers the completion step; false leaves the page open.
        /// </summary>
        internal protected abstract Task<bool> SaveInternal();

        protected abstract bool ValidateInternal();
    }
}
