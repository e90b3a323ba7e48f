/*
 * Presents one claim in the HCSA claim list. It combines selection state, an optional
 * coordination-of-benefits amount with validation, a lazily loaded profile image and an edit
 * command. Selecting the item hides the profile image, shows the edit button when HasCob is true,
 * and revalidates the amount in details mode. Deselecting restores the image and, in details mode,
 * marks the item valid. A change to CobAmount runs two checks only while HasCob and IsSelected are
 * both true; it then reports through the validation callback and updates IsValid.
 */
using System;
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Mobile.ViewResources.SubmitClaim.Hcsa;
using SymeFen.Mobile.Core;
using SymeFen.Mobile.Core.Manager;
using SymeFen.Mobile.Controls;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Models
{
    public class ClaimObservable : ObservableObject
    {
        private Action<ClaimObservable> _editTapped;
        private Action<ClaimObservable> _onCobValidationComplete;
        private bool _ProfileImageAvailable = false;
        private bool _ShowDefaultProfileImage = true;
        private ImageSource profileImage;
        private Validation _CobAmountValidation;
        private bool _IsSelected;
        private bool _HasCob;
        private bool _IsValid;
        private bool _IsDetailsMode;
        private bool _EditButtonVisible;
        private Command _EditTappedCommand;
        /// <summary>
        /// Starts as zero in currency format, so the first validation has a well-formed value.
        /// </summary>
        private string _CobAmount = "0".ToCurrency();


        public ClaimObservable(Claim item, HcsaViewResources sr, bool hasCob, Action<ClaimObservable> onCobValidationComplete, Action<ClaimObservable> editTapped)
        {
            _editTapped = editTapped;
            _onCobValidationComplete = onCobValidationComplete;

            StringResources = sr;

            Item = item;

            ClaimNumberText = sr.CellClaimNumberText;
            BenefitTypeText = sr.CellBenefitTypeText;
            ServiceDateText = sr.CellServiceDateText;
            UnpaidAmountText = sr.CellUnpaidAmountText;
            CobAmountText = sr.CellCobAmountText;
            CobAmountDisplayText = sr.GetNonPropertyField("CellCobAmountDisplayText");
            HelpText = sr.GetNonPropertyField("CobHelpText");
            EditText = sr.GetCommonField("EditText");

            HasCob = hasCob;

            // Without COB the item starts in details mode, which also hides the edit button
            // through the IsDetailsMode setter.
            if (!hasCob)
            {
                IsDetailsMode = true;
            }
        }

        public string ClaimNumberText { get; set; }
        public string BenefitTypeText { get; set; }
        public string ServiceDateText { get; set; }
        public string UnpaidAmountText { get; set; }
        public string CobAmountText { get; set; }
        public string CobAmountDisplayText { get; set; }
        public string HelpText { get; set; }
        public string EditText { get; set; }
        public Claim Item { get; set; }
        public string ServiceDate => Item?.ServiceDate.ToDateTimeString();

        public bool ProfileImageAvailable { get => _ProfileImageAvailable; set => SetProperty(ref _ProfileImageAvailable, value); }
        public bool ShowDefaultProfileImage { get => _ShowDefaultProfileImage; set => SetProperty(ref _ShowDefaultProfileImage, value); }

        /// <summary>
        /// Reading this has side effects. When the item is not selected, the getter may load the
        /// image and change the two image flags. When it is selected, the getter returns the cached
        /// field, which IsSelected clears to null.
        /// </summary>
        public ImageSource ProfileImage
        {
            get
            {
                if (!IsSelected)
                {
                    SetProfileImage();
                }

                return profileImage;
            }
        }
        void SetProfileImage()
        {
            // Loads at most once. The path lookup is skipped while a cached image exists, and a
            // null path selects the default image.
            if (profileImage == null)
            {
                var path = SingletonManager<QuanoLin.Mobile.ApplicationState>.Default.GetProfileImagePath(Item.GetDependentId());

                if (path != null)
                {
                    profileImage = ImageSource.FromFile(path);
                    ProfileImageAvailable = true;
                    ShowDefaultProfileImage = false;
                }
                else
                {
                    ShowDefaultProfileImage = true;
                    ProfileImageAvailable = false;
                }
            }
        }

        public string CobAmount
        {
            get
            {
                return _CobAmount;
            }
            set
            {
                SetProperty(ref _CobAmount, value);

                if (HasCob && IsSelected)
                {
                    // Fails when the text is not valid currency. The && below then skips the
                    // second check, so this error is the one left showing.
                    var valid = PerformFieldValidation(() => !CobAmount.IsValidCurrency(), "CobAmountError", v => CobAmountValidation = v);

                    // Fails when the amount is at least the unpaid amount. For example, 50.00
                    // against an unpaid 50.00 fails, while 49.99 passes.
                    valid = valid && PerformFieldValidation(() => CobAmount.ToDecimal() >= Item.UnpaidAmount, "CobAmountError", v => CobAmountValidation = v);

                    // The callback runs before IsValid is assigned, so it sees the result of the
                    // previous validation; moving these lines changes what it observes.
                    _onCobValidationComplete?.Invoke(this);

                    IsValid = valid;
                }
            }
        }

        public Validation CobAmountValidation
        {
            get { return _CobAmountValidation; }
            set { SetProperty(ref _CobAmountValidation, value); }
        }

        public bool IsSelected
        {
            get => _IsSelected;
            set
            {
                SetProperty(ref _IsSelected, value);

                if (IsSelected)
                {
                    // If any profile images are present, hide them.
                    ProfileImageAvailable = false;
                    ShowDefaultProfileImage = false;

                    // Dropping the cached image makes the next deselection look up the path again.
                    profileImage = null;

                    if (HasCob)
                    {
                        EditButtonVisible = true;
                    }

                    // Assigning CobAmount to itself reruns the setter body and so the validation,
                    // even though the value has not changed.
                    if (IsDetailsMode)
                    {
                        // Revalidate
                        CobAmount = CobAmount;
                    }
                }
                else
                {
                    SetProfileImage();

                    if (HasCob)
                    {
                        EditButtonVisible = false;
                    }

                    if (IsDetailsMode)
                    {
                        // In details mode a deselected item counts as valid, so an earlier failure
                        // no longer leaves it invalid.
                        IsValid = true;
                    }
                }
            }
        }
        public bool HasCob { get => _HasCob; set => SetProperty(ref _HasCob, value); }
        public bool IsValid { get => _IsValid; set => SetProperty(ref _IsValid, value); }
        public bool IsDetailsMode
        {
            get => _IsDetailsMode;
            set
            {
                SetProperty(ref _IsDetailsMode, value);

                // Whenever this setter runs, details mode and the edit button are kept opposite.
                EditButtonVisible = !value;
            }
        }

        public bool EditButtonVisible { get => _EditButtonVisible; set => SetProperty(ref _EditButtonVisible, value); }

        public Command EditTappedCommand
        {
            get
            {
                // Created once on first read and reused after that. editTapped must be non-null by
                // the time the command executes, because it is invoked without a check.
                return _EditTappedCommand ?? (_EditTappedCommand = new Command(() =>
                {
                    _editTapped.Invoke(this);
                }));
            }
        }

        public HcsaViewResources StringResources { get; private set; }

        /// <summary>
        /// On failure, stores a Validation with the message and returns false. On success, stores
        /// null, which clears an earlier error, and returns true.
        /// </summary>
        protected bool PerformFieldValidation(Func<bool> shouldFail, Func<string> message, Action<Validation> assignProp)
        {
            if (shouldFail())
            {
                assignProp(new Validation() { Message = message() });
                return false;
            }

            assignProp(null);
            return true;
        }

        /// <summary>
        /// The error text is looked up by key only when the check fails.
        /// </summary>
        protected bool PerformFieldValidation(Func<bool> shouldFail, string errorKey, Action<Validation> assignProp)
            => PerformFieldValidation(shouldFail, () => StringResources.GetErrorMessage(errorKey), assignProp);
    }
}
