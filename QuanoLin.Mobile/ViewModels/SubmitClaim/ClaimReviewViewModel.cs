using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using MonkeyCache;
using QuanoLin.Data.Models;
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewModels;
using QuanoLin.Mobile.ViewResources.SubmitClaim;
using QuanoLin.Mobile.Views;
using QuanoLin.Mobile.Views.Account;
using QuanoLin.Mobile.Views.SubmitClaim;
using QuanoLin.Mobile.Views.SubmitClaim.ClaimConfirmation;
using QuanoLin.Mobile.Views.SubmitClaim.ClaimReview;
using QuanoLin.Mobile.Views.SubmitClaim.Ehc;
using SymeFen.Mobile.Core;
using SymeFen.Mobile.Core.Manager;
using SymeFen.Mobile.Core.Messaging.Messages;
using SymeFen.Mobile.Core.Service;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim
{
    /// <summary>
    /// Represents the View Model for the Claim Review page.
    /// </summary>
    /// <seealso cref="QuanoLin.Mobile.ViewModels.SubmitClaimViewModel" />
    public class ClaimReviewViewModel : SubmitClaimViewModel<ClaimReviewViewResources>
    {
        /// <summary>
        /// The banking available flag
        /// </summary>
        private bool _BankingAvailable;
        /// <summary>
        /// The institution number
        /// </summary>
        private string _InstitutionNumber = "";
        /// <summary>
        /// The transit number
        /// </summary>
        private string _TransitNumber = "";
        /// <summary>
        /// The account number
        /// </summary>
        private string _AccountNumber = "";

        /// <summary>
        /// The claimant name
        /// </summary>
        private string _ClaimantName = "";
        /// <summary>
        /// The cob
        /// </summary>
        private string _CobSelected = "No";
        /// <summary>
        /// The phone
        /// </summary>
        private string _Phone = "";
        /// <summary>
        /// The address
        /// </summary>
        private string _AddressComplete = "";

        /// <summary>
        /// The retrieved content of the certificate and authorization to be displayed.
        /// </summary>
        private string _certContent = "";

        /// <summary>
        /// The edit command for the banking
        /// </summary>
        private Command _BankEditTappedCommand;
        /// <summary>
        /// The setup banking yes selected
        /// </summary>
        private bool _SetupBankingYesSelected;
        /// <summary>
        /// The setup banking no selected
        /// </summary>
        private bool _SetupBankingNoSelected;
        /// <summary>
        /// The setup banking yes tapped command
        /// </summary>
        private Command _SetupBankingYesTappedCommand;
        /// <summary>
        /// The setup banking no tapped command
        /// </summary>
        private Command _SetupBankingNoTappedCommand;
        /// <summary>
        /// The certificate and auth tapped command
        /// </summary>
        private Command _ReadMoreCertAndAuthTappedCommand;
        /// <summary>
        /// The certificate and auth yes tapped command
        /// </summary>
        private Command _CertAndAuthYesTappedCommand;
        /// <summary>
        /// The certificate and auth yes selected
        /// </summary>
        private bool _CertAndAuthYesSelected;
        /// <summary>
        /// The profile image
        /// </summary>
        private ImageSource profileImage;
        /// <summary>
        /// The profile image available
        /// </summary>
        private bool _ProfileImageAvailable;

        /// <summary>
        /// The phone available
        /// </summary>
        private bool _PhoneAvailable;

        #region Expenses

        /// <summary>
        /// The total claim lines
        /// </summary>
        private string _TotalClaimLines = "0";
        /// <summary>
        /// The total expenses
        /// </summary>
        private string _TotalExpenses = "0".ToCurrency();
        /// <summary>
        /// The is real time claim
        /// </summary>
        private bool _IsRealTimeClaim;
        /// <summary>
        /// The is receipts claim
        /// </summary>
        private bool _IsReceiptsClaim;
        /// <summary>
        /// The is HCSA claim
        /// </summary>
        private bool _IsHcsaClaim;
        /// <summary>
        /// The HCSA expenses title
        /// </summary>
        private string _HcsaExpenseTitle = "";
        /// <summary>
        /// The HCSA balance message
        /// </summary>
        private string _ExpensesHcsaBalance = "";
        /// <summary>
        /// The HCSA payable message
        /// </summary>
        private string _ExpensesHcsaPayable = "";
        /// <summary>
        /// The shosw HCSA balance
        /// </summary>
        private bool _ShowHcsaBalance;
        /// <summary>
        /// The HCSA expense edit tapped command
        /// </summary>
        private Command _ExpenseHcsaEditTappedCommand;
        /// <summary>
        /// The receipts expense edit tapped command
        /// </summary>
        private Command _ReceiptExpenseEditTappedCommand;
        /// <summary>
        /// The expense edit tapped command
        /// </summary>
        private Command _ExpenseEditTappedCommand;
        #endregion

        #region HCSAComponents

        /// <summary>
        /// The HCSA available
        /// </summary>
        private bool _HcsaAvailable;
        /// <summary>
        /// The use HCSA yes selected
        /// </summary>
        private bool _UseHcsaYesSelected;
        /// <summary>
        /// The use HCSA no selected
        /// </summary>
        private bool _UseHcsaNoSelected;
        /// <summary>
        /// The use HCSA no tapped command
        /// </summary>
        private Command _UseHcsaNoTappedCommand;
        /// <summary>
        /// The use HCSA yes tapped command
        /// </summary>
        private Command _UseHcsaYesTappedCommand;
        #endregion

        #region Banking
        /// <summary>
        /// Loads the banking from state.
        /// </summary>
        private void LoadBankingFromState()
        {
            // Fills the masked banking fields from the member summary, or marks banking as not on
            // file.
            var memberBanking = ApplicationState.MemberSummary.BankingInformation;

            if (memberBanking.Available())
            {
                BankingAvailable = true;
                var accountNumber = memberBanking.AccountNumber;
                // Keeps at most the last 3 characters. Math.Max stops Substring from going
                // negative, so a shorter number is shown whole. For example, 123456789 becomes
                // *****789 and 12 becomes *****12.
                AccountNumber = "*****" + accountNumber.Substring(Math.Max(0, accountNumber.Length - 3));
                var bankTransitNumber = memberBanking.BankTransitNumber;
                // Keeps the last 2 digits of the transit number, e.g. 12345 becomes ***45.
                TransitNumber = "***" + bankTransitNumber.Substring(Math.Max(0, bankTransitNumber.Length - 2));
                var bankNumber = memberBanking.BankNumber;
                // Keeps the last 2 digits of the institution number, e.g. 1234 becomes **34.
                InstitutionNumber = "**" + bankNumber.Substring(Math.Max(0, bankNumber.Length - 2));
            }
            else
            {
                BankingAvailable = false;
            }
        }

        /// <summary>
        /// Gets or sets the institution number.
        /// </summary>
        /// <value>
        /// The institution number.
        /// </value>
        public string InstitutionNumber
        {
            get => _InstitutionNumber;
            set => SetProperty(ref _InstitutionNumber, value);
        }

        /// <summary>
        /// Gets or sets the transit number.
        /// </summary>
        /// <value>
        /// The transit number.
        /// </value>
        public string TransitNumber
        {
            get => _TransitNumber;
            set => SetProperty(ref _TransitNumber, value);
        }

        /// <summary>
        /// Gets or sets the account number.
        /// </summary>
        /// <value>
        /// The account number.
        /// </value>
        public string AccountNumber
        {
            get => _AccountNumber;
            set => SetProperty(ref _AccountNumber, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether [banking available].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [banking available]; otherwise, <c>false</c>.
        /// </value>
        public bool BankingAvailable
        {
            get => _BankingAvailable;
            set => SetProperty(ref _BankingAvailable, value);
        }

        /// <summary>
        /// Gets the edit tapped command.
        /// </summary>
        /// <value>
        /// The edit tapped command.
        /// </value>
        public Command BankEditTappedCommand
        {
            get
            {
                return _BankEditTappedCommand ?? (_BankEditTappedCommand = new Command(async () =>
                {
                    TrackUserInteractionEvent(nameof(BankEditTappedCommand));
                    // The save callback reloads the masked banking and re-evaluates Next before
                    // popping. The cancel callback only pops.
                    await SubmitClaimNavigation.PushAsync(new UpdateBankingView(async () =>
                    {
                        LoadBankingFromState();
                        UpdateStateAndUI();
                        await SubmitClaimNavigation.PopAsync();
                    }, async () =>
                    {
                        await SubmitClaimNavigation.PopAsync();
                    }));
                }));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [setup banking yes selected].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [setup banking yes selected]; otherwise, <c>false</c>.
        /// </value>
        public bool SetupBankingYesSelected
        {
            get => _SetupBankingYesSelected;
            set
            {
                // Setting one choice true clears the other through SetProperty with the other
                // property's name. This refreshes its binding without running its setter, so the
                // two setters never call each other. Setting false leaves the other choice alone.
                SetProperty(ref _SetupBankingYesSelected, value);
                if (value)
                {
                    SetProperty(ref _SetupBankingNoSelected, !value, nameof(SetupBankingNoSelected));
                    // Choosing Yes also sets BankingAvailable. Choosing No does not clear it.
                    BankingAvailable = true;
                }
                UpdateStateAndUI();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [setup banking no selected].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [setup banking no selected]; otherwise, <c>false</c>.
        /// </value>
        public bool SetupBankingNoSelected
        {
            get => _SetupBankingNoSelected;
            set
            {
                SetProperty(ref _SetupBankingNoSelected, value);
                if (value)
                {
                    SetProperty(ref _SetupBankingYesSelected, !value, nameof(SetupBankingYesSelected));
                }
                UpdateStateAndUI();
            }
        }

        /// <summary>
        /// Gets the setup banking yes tapped command.
        /// </summary>
        /// <value>
        /// The setup banking yes tapped command.
        /// </value>
        public Command SetupBankingYesTappedCommand
        {
            get
            {
                return _SetupBankingYesTappedCommand ?? (_SetupBankingYesTappedCommand = new Command(() =>
                {
                    TrackUserInteractionEvent(nameof(SetupBankingYesTappedCommand));
                    SetupBankingYesSelected = true;
                }));
            }
        }

        /// <summary>
        /// Gets the setup banking no tapped command.
        /// </summary>
        /// <value>
        /// The setup banking no tapped command.
        /// </value>
        public Command SetupBankingNoTappedCommand
        {
            get
            {
                return _SetupBankingNoTappedCommand ?? (_SetupBankingNoTappedCommand = new Command(() =>
                {
                    TrackUserInteractionEvent(nameof(SetupBankingNoTappedCommand));
                    SetupBankingNoSelected = true;
                }));
            }
        }
        #endregion

        #region CertAndAuth

        /// <summary>
        /// Loads the certificate and authorication state.
        /// </summary>
        private void LoadCertAndAuthState()
        {
            // A null CertAndAuth leaves the checkbox unticked and writes nothing. A stored value
            // is written back unchanged by the setter.
            if (SubmitNewClaimState.CertAndAuth.HasValue)
            {
                if (SubmitNewClaimState.CertAndAuth.Value)
                {
                    CertAndAuthYesSelected = true;
                }
                else
                {
                    CertAndAuthYesSelected = false;
                }
            }
        }

        /// <summary>
        /// Gets the ReadMoreCertification tapped command.
        /// </summary>
        /// <value>
        /// The cert and auth tapped command.
        /// </value>
        public Command ReadMoreCertAndAuthTappedCommand
        {
            get
            {
                return _ReadMoreCertAndAuthTappedCommand ?? (_ReadMoreCertAndAuthTappedCommand = new Command(async () =>
                {
                    TrackUserInteractionEvent(nameof(ReadMoreCertAndAuthTappedCommand));
                    // _certContent is filled in the background by StartRetrievingContent. Before
                    // the retrieval finishes it is still empty, and it becomes null if the content
                    // has no text.
                    await SubmitClaimNavigation.PushAsync(new CertificateAndAuthorization(
                        _certContent, StringResources.CertificateAuthTitle));
                }));
            }
        }

        /// <summary>
        /// Gets the Sign tapped command.
        /// </summary>
        /// <value>
        /// The cert and auth yes tapped command.
        /// </value>
        public Command CertAndAuthYesTappedCommand
        {
            get
            {
                return _CertAndAuthYesTappedCommand ?? (_CertAndAuthYesTappedCommand = new Command(() =>
                {
                    TrackUserInteractionEvent(nameof(CertAndAuthYesTappedCommand));
                    CertAndAuthYesSelected = true;
                }));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [cert and auth yes selected].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [cert and auth yes selected]; otherwise, <c>false</c>.
        /// </value>
        public bool CertAndAuthYesSelected
        {
            get => _CertAndAuthYesSelected;
            set
            {
                SetProperty(ref _CertAndAuthYesSelected, value);
                // Every change goes straight into SubmitNewClaimState, so returning to this page
                // restores it through LoadCertAndAuthState.
                SubmitNewClaimState.CertAndAuth = value;
                UpdateStateAndUI();
            }
        }

        #endregion

        #region Claimant

        /// <summary>
        /// Gets the profile image.
        /// </summary>
        public ImageSource ProfileImage
        {
            get
            {
                SetProfileImage();
                return profileImage;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [profile image available].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [profile image available]; otherwise, <c>false</c>.
        /// </value>
        public bool ProfileImageAvailable
        {
            get => _ProfileImageAvailable;
            set => SetProperty(ref _ProfileImageAvailable, value);
        }

        /// <summary>
        /// Gets or sets the name of the claimant.
        /// </summary>
        /// <value>
        /// The name of the claimant.
        /// </value>
        public string ClaimantName
        {
            get => _ClaimantName;
            set => SetProperty(ref _ClaimantName, value);
        }

        /// <summary>
        /// Gets or sets the cob selected.
        /// </summary>
        /// <value>
        /// The cob selected.
        /// </value>
        public string CobSelected
        {
            get => _CobSelected;
            set => SetProperty(ref _CobSelected, value);
        }

        /// <summary>
        /// Sets the profile image.
        /// </summary>
        private void SetProfileImage()
        {
            // Loaded once. A null path leaves profileImage null, so the next read tries again.
            if(profileImage is null)
            {
                var memberID = SubmitNewClaimState.SelectedDependent?.Dependent.DepId.ToString();
                var imagePath = SingletonManager<ApplicationState>.Default.GetProfileImagePath(memberID);
                if (imagePath != null)
                {
                    profileImage = ImageSource.FromFile(imagePath);
                    ProfileImageAvailable = true;
                }
            }
        }

        /// <summary>
        /// Loads the claimant state.
        /// </summary>
        private void LoadClaimantState()
        {
            ClaimantName = SubmitNewClaimState.SelectedDependent?.Name;
            // HasCob.Value throws when HasCob has no value, so the COB answer must be in the state
            // before this page is built.
            if (SubmitNewClaimState.HasCob.Value)
            {
                CobSelected = StringResources.GetCommonField("yesButton");
            }
            else
            {
                CobSelected = StringResources.GetCommonField("noButton"); ;
            }
        }
        #endregion

        #region Address
        /// <summary>
        /// Gets the address.
        /// </summary>
        /// <value>
        /// The address.
        /// </value>
        public Address Address => ApplicationState.MemberSummary.Address;
        /// <summary>
        /// Gets the email.
        /// </summary>
        /// <value>
        /// The email.
        /// </value>
        public string Email => ApplicationState.MemberSummary.Email;

        /// <summary>
        /// Gets or sets a value indicating whether [phone available].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [phone available]; otherwise, <c>false</c>.
        /// </value>
        public bool PhoneAvailable
        {
            get => _PhoneAvailable;
            set => SetProperty(ref _PhoneAvailable, value);
        }
        /// <summary>
        /// Gets or sets the phone.
        /// </summary>
        /// <value>
        /// The phone.
        /// </value>
        public string Phone
        {
            get => _Phone;
            set => SetProperty(ref _Phone, value);
        }

        /// <summary>
        /// Gets or sets the address complete.
        /// </summary>
        /// <value>
        /// The address complete.
        /// </value>
        public string AddressComplete
        {
            get => _AddressComplete;
            set => SetProperty(ref _AddressComplete, value);
        }

        /// <summary>
        /// Loads the address state.
        /// </summary>
        private void LoadAddressState()
        {
            // Joins the six parts with spaces, then collapses each run of whitespace. Empty parts
            // leave no gaps: A, "", "", B, C, D gives "A   B C D", which becomes "A B C D".
            // Leading and trailing spaces are not trimmed.
            AddressComplete = Regex.Replace(Address.AddressLine1 + " "
                    + Address.AddressLine2 + " "
                    + Address.AddressLine3 + " "
                    + Address.City + " "
                    + Address.Province + " "
                    + Address.PostalCode, @"\s+", " ");
            Phone = ApplicationState.MemberSummary.Phones;
            PhoneAvailable = !string.IsNullOrEmpty(Phone);
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ClaimReviewViewModel"/> class.
        /// </summary>
        public ClaimReviewViewModel() : base()
        {
            // Starts disabled. LoadFromState recomputes the value at its end.
            NextButtonEnabled = false;
            LoadFromState();

            // Fetches the certification text in the background. The page can open before it
            // arrives.
            StartRetrievingContent("submitClaimAuthorization", t => _certContent = t?.Content);
        }

        /// <summary>
        /// Loads from the content of the state.
        /// Loads the expense state
        /// Loads the cliamant state
        /// Loads the address state
        /// loads the banking state
        /// Loads the hcsa state
        /// Loads the cert and auth state
        /// </summary>
        private void LoadFromState()
        {
            // Several loaders set selection properties whose setters call UpdateStateAndUI partway
            // through. The final call ensures Next reflects all loaded state, including when no
            // setter ran.
            LoadExpensesState();
            LoadClaimantState();
            LoadAddressState();
            LoadBankingFromState();
            LoadHcsaState();
            LoadCertAndAuthState();
            UpdateStateAndUI();
        }

        /// <summary>
        /// Next button tapped.
        /// If claim type is benefit claim
        /// -if submission type is real time
        /// 1)send the extended health care, drug or dental claim api call
        /// -if submission type is Receipts claim
        /// 1)send SubmitReceipts api call.
        /// -delete the cached receipts
        /// GetMobileSummary from member service manager
        /// send mobile summary updated notification
        /// push the claim confirmation page
        /// When HCSA claim type submit the HCSA claim
        /// GetMobileSummary from member service manager
        /// send mobile summary updated notification
        /// push the HCSA claim confirmation page
        /// Remove the previous pages from the navigation stack
        /// </summary>
        /// <returns></returns>
        protected override async Task NextButtonTappedInternal()
        {
            IsBusy = true;
            try
            {
                // If none of the extended health care, drug or dental checks matches, response
                // stays null and is passed on as null.
                SubmitAClaimConfirmation response = default;
                if (SubmitNewClaimState.ClaimType == ClaimType.BenefitClaim)
                {
                    if (SubmitNewClaimState.SubmissionType == SubmissionType.RealTimeDetails)
                    {
                        if (IsExtendedHealtCare)
                        {
                            response = await ApiServicesManager.Default.ClaimsApiService.SubmitEhcClaim(SubmitNewClaimState);
                        }
                        else if (IsDrug)
                        {
                            response = await ApiServicesManager.Default.ClaimsApiService.SubmitDrugClaim(SubmitNewClaimState);
                        }
                        else if (IsDental)
                        {
                            response = await ApiServicesManager.Default.ClaimsApiService.SubmitDentalClaim(SubmitNewClaimState);
                        }
                    }
                    else
                    {
                        response = await ApiServicesManager.Default.ClaimsApiService.SubmitReceipts(SubmitNewClaimState);
                        // Cached receipt files are deleted only after SubmitReceipts returns. An
                        // upload that throws leaves them in place.
                        var receiptsDirectory = Path.Combine(FileSystem.CacheDirectory, "receipts");
                        if (Directory.Exists(receiptsDirectory)) {Directory.Delete(receiptsDirectory, true);}
                    }
                    // The member summary is refreshed and announced before the confirmation page
                    // is shown. An error here reaches the catch blocks after the claim was already
                    // submitted.
                    await ApiServicesManager.Default.MemberApiService.GetMobileSummary();
                    MessagingManager.SendMobileSummaryUpdated();
                    await SubmitClaimNavigation.PushAsync(new ClaimConfirmationView(response));
                }
                else
                {
                    var res = await ApiServicesManager.Default.ClaimsApiService.SubmitHcsaClaim(SubmitNewClaimState);
                    await ApiServicesManager.Default.MemberApiService.GetMobileSummary();
                    MessagingManager.SendMobileSummaryUpdated();
                    await SubmitClaimNavigation.PushAsync(new ClaimConfirmationHcsaView(res));
                }

                // Removes pages from the bottom of the stack until only the confirmation page is
                // left, so Back cannot return to the review or expense pages.
                while (SubmitClaimNavigation.NavigationStack.Count != 1)
                {
                    SubmitClaimNavigation.RemovePage(SubmitClaimNavigation.NavigationStack[0]);
                }
            }
            catch (ApiException ex)
            {
                // The retry action reruns this whole method, including the submit call.
                HandleApiException(ex, async () =>
                {
                    await NextButtonTappedInternal();
                });
            }
            catch (Exception errors)
            {
                await DisplayAlert("Error", "Unable to submit claim, following error occured and has been logged.\r\nError:" + errors.Message);
                Microsoft.AppCenter.Crashes.Crashes.TrackError(errors);
            }
            finally
            {
                // Cleared in every case so the Next button is usable again after a failure.
                IsBusy = false;
            }
        }

        /// <summary>
        /// Updates the state of the and ui.
        /// If banking complete or banking yes selected or banking no selected.
        /// If HCSA available and claim type is not HCSA
        /// check if use HCSA is selected
        /// If cert and auth then next buttion should be enabled
        /// </summary>
        private void UpdateStateAndUI()
        {
            // Next is enabled only when three conditions hold. First, banking is on file or a
            // setup Yes/No was chosen. Second, Yes/No was chosen for HCSA when HCSA is offered for
            // a claim that is not HCSA. Third, the certification was accepted.
            var isValid = true;
            isValid &= ApplicationState.MemberSummary.BankingInformation.Available()
                || SetupBankingYesSelected
                || SetupBankingNoSelected;
            // Same condition as in LoadHcsaState, so the question is required exactly when it is
            // shown.
            if (ApplicationState.MemberSummary.IsHCSAAvailable
                && SubmitNewClaimState.ClaimType != ClaimType.HcsaClaim)
            {
                isValid &= UseHcsaYesSelected || UseHcsaNoSelected;
            }
            isValid &= CertAndAuthYesSelected;
            NextButtonEnabled = isValid;
        }

        #region Expenses
        /// <summary>
        /// Gets or sets the total claim lines.
        /// </summary>
        /// <value>
        /// The total claim lines.
        /// </value>
        public string TotalClaimLines
        {
            get => _TotalClaimLines;
            set => SetProperty(ref _TotalClaimLines, value);
        }

        /// <summary>
        /// Gets or sets the total expenses.
        /// </summary>
        /// <value>
        /// The total expenses.
        /// </value>
        public string TotalExpenses
        {
            get => _TotalExpenses;
            set => SetProperty(ref _TotalExpenses, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is real time claim].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is real time claim]; otherwise, <c>false</c>.
        /// </value>
        public bool IsRealTimeClaim
        {
            get => _IsRealTimeClaim;
            set => SetProperty(ref _IsRealTimeClaim, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is receipts claim].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is receipts claim]; otherwise, <c>false</c>.
        /// </value>
        public bool IsReceiptsClaim
        {
            get => _IsReceiptsClaim;
            set => SetProperty(ref _IsReceiptsClaim, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is HCSA claim].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is HCSA claim]; otherwise, <c>false</c>.
        /// </value>
        public bool IsHcsaClaim
        {
            get => _IsHcsaClaim;
            set => SetProperty(ref _IsHcsaClaim, value);
        }

        /// <summary>
        /// Gets or sets the HCSA expense title.
        /// </summary>
        /// <value>
        /// The HCSA expense title.
        /// </value>
        public string HcsaExpenseTitle
        {
            get => _HcsaExpenseTitle;
            set => SetProperty(ref _HcsaExpenseTitle, value);
        }

        /// <summary>
        /// Gets or sets the expenses HCSA balance.
        /// </summary>
        /// <value>
        /// The expenses HCSA balance.
        /// </value>
        public string ExpensesHcsaBalance
        {
            get => _ExpensesHcsaBalance;
            set => SetProperty(ref _ExpensesHcsaBalance, value);
        }

        /// <summary>
        /// Gets or sets the expenses HCSA payable.
        /// </summary>
        /// <value>
        /// The expenses HCSA payable.
        /// </value>
        public string ExpensesHcsaPayable
        {
            get => _ExpensesHcsaPayable;
            set => SetProperty(ref _ExpensesHcsaPayable, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show HCSA balance].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show HCSA balance]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowHcsaBalance 
        {
            get => _ShowHcsaBalance;
            set => SetProperty(ref _ShowHcsaBalance, value);
        }

        /// <summary>
        /// Gets the HCSA expense edit tapped command.
        /// </summary>
        /// <value>
        /// The HCSA expense edit tapped command.
        /// </value>
        public Command ExpenseHcsaEditTappedCommand
        {
            get
            {
                return _ExpenseHcsaEditTappedCommand ?? (_ExpenseHcsaEditTappedCommand = new Command(async () =>
                {
                    TrackUserInteractionEvent(nameof(ExpenseHcsaEditTappedCommand));
                    await SubmitClaimNavigation.PopAsync();
                }));
            }
        }

        /// <summary>
        /// Gets the receipts expense edit tapped command.
        /// </summary>
        /// <value>
        /// The receipts expense edit tapped command.
        /// </value>
        public Command ReceiptExpenseEditTappedCommand
        {
            get
            {
                return _ReceiptExpenseEditTappedCommand ?? (_ReceiptExpenseEditTappedCommand = new Command(async () =>
                {
                    TrackUserInteractionEvent(nameof(ReceiptExpenseEditTappedCommand));
                    await SubmitClaimNavigation.PopAsync();
                }));
            }
        }

        /// <summary>
        /// Gets the expense edit tapped command.
        /// </summary>
        /// <value>
        /// The expense edit tapped command.
        /// </value>
        public Command ExpenseEditTappedCommand
        {
            get
            {
                return _ExpenseEditTappedCommand ?? (_ExpenseEditTappedCommand = new Command(async () =>
                {
                    TrackUserInteractionEvent(nameof(ExpenseEditTappedCommand));
                    if (IsExtendedHealtCare)
                    {
                        await SubmitClaimNavigation.PushAsync(new EhcExpensesView(true, async () =>
                        {
                            LoadExpensesState();
                            await SubmitClaimNavigation.PopAsync();
                        }));
                    }
                    else if (IsDrug)
                    {
                        await SubmitClaimNavigation.PushAsync(new DrugExpensesView(true, async () =>
                        {
                            LoadExpensesState();
                            await SubmitClaimNavigation.PopAsync();
                        }));
                    }
                    else if (IsDental)
                    {
                        await SubmitClaimNavigation.PushAsync(new DentalExpensesView(true, async () =>
                        {
                            LoadExpensesState();
                            await SubmitClaimNavigation.PopAsync();
                        }));
                    }
                }));
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is extended healt care.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is extended healt care; otherwise, <c>false</c>.
        /// </value>
        private bool IsExtendedHealtCare => SubmitNewClaimState.SelectedBenefit.BenefitType.IsExtendedHealthCare();

        /// <summary>
        /// Gets a value indicating whether this instance is drug.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is drug; otherwise, <c>false</c>.
        /// </value>
        private bool IsDrug => SubmitNewClaimState.SelectedBenefit.BenefitType.IsDrug();

        /// <summary>
        /// Gets a value indicating whether this instance is dental.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is dental; otherwise, <c>false</c>.
        /// </value>
        private bool IsDental => SubmitNewClaimState.SelectedBenefit.BenefitType.IsDental();

        /// <summary>
        /// Loads the expenses state.
        /// If claim type is BenefitClaim
        ///  If submission type is real time
        ///  for extended healtcare show total claim lines and expenses
        ///  for drugs show total claim lines and expenses
        ///  for dental show total claim lines and expenses
        /// If claim type if hcsa
        /// show total with cob adjustment
        /// hcsa balance should be calculated
        /// if method is carry forward then calculate using carry forward method
        /// 
        /// </summary>
        private void LoadExpensesState()
        {
            // Receipt (Upload) claims set no totals here, so TotalClaimLines and TotalExpenses
            // keep their earlier values, which start as "0".
            if (SubmitNewClaimState.ClaimType == ClaimType.BenefitClaim)
            {
                //Determine Benefits type; show fields accordingly
                IsRealTimeClaim = (SubmitNewClaimState.SubmissionType == SubmissionType.RealTimeDetails);
                IsReceiptsClaim = (SubmitNewClaimState.SubmissionType == SubmissionType.Upload);

                if (IsRealTimeClaim)
                {
                    if (IsExtendedHealtCare)
                    {
                        // With ?. a missing list gives null text rather than "0".
                        TotalClaimLines = SubmitNewClaimState.ExtendedHealthCareLineItems?.Count.ToString();
                        TotalExpenses = SubmitNewClaimState.ExtendedHealthCareLineItems?.Total().ToCurrency();
                    }
                    else if (IsDrug)
                    {
                        TotalClaimLines = SubmitNewClaimState.DrugClaimLineItems?.Count.ToString();
                        // Extended health care totals the collection directly. Drug and dental add
                        // up each line's Total.
                        TotalExpenses = SubmitNewClaimState.DrugClaimLineItems?.Sum(t => t.Item.Total()).ToCurrency();
                    }
                    else if (IsDental)
                    {
                        TotalClaimLines = SubmitNewClaimState.DentalClaimLineItems?.Count.ToString();
                        TotalExpenses = SubmitNewClaimState.DentalClaimLineItems?.Sum(t => t.Item.Total()).ToCurrency();
                    }
                }
            }
            else
            {
                IsHcsaClaim = true;
                // The title shows the number of selected HCSA claims.
                HcsaExpenseTitle = string.Format(StringResources.ExpensesHcsaTitle, SubmitNewClaimState.SelectedHcsaClaims.Count);


                // The balance is funds minus the selected total after COB, floored at 0. Payable
                // is the smaller of funds and that total. With funds of 500, claims of 650 give a
                // balance of 0.00 and payable of 500.00. Claims of 200 give a balance of 300.00
                // and payable of 200.00.
                if (SubmitNewClaimState.HcsaClaims.IsUseItOrLoseIt())
                {
                    decimal balance = SubmitNewClaimState.HcsaClaims.BenefitPeriodFundsForUseItOrLoseIt()
                        - SubmitNewClaimState.SelectedHcsaClaims.TotalWithCobAdjustment();

                    ExpensesHcsaBalance = Math.Max(balance, 0).ToCurrency();
                    ExpensesHcsaPayable = Math.Min(SubmitNewClaimState.HcsaClaims.BenefitPeriodFundsForUseItOrLoseIt(),
                        SubmitNewClaimState.SelectedHcsaClaims.TotalWithCobAdjustment()).ToCurrency();
                }
                else if (SubmitNewClaimState.HcsaClaims.IsCarryForwardBalance() || SubmitNewClaimState.HcsaClaims.IsCarryForwardExpense())
                {
                    // Both carry-forward methods use the same calculation with the carry-forward
                    // fund total.
                    decimal balance = SubmitNewClaimState.HcsaClaims.BenefitPeriodTotalFundsCarryForward()
                        - SubmitNewClaimState.SelectedHcsaClaims.TotalWithCobAdjustment();
                    ExpensesHcsaBalance = Math.Max(balance, 0).ToCurrency();
                    ExpensesHcsaPayable = Math.Min(SubmitNewClaimState.HcsaClaims.BenefitPeriodTotalFundsCarryForward(),
                        SubmitNewClaimState.SelectedHcsaClaims.TotalWithCobAdjustment()).ToCurrency();
                }
                else
                {
                    // Any other risk method shows a message naming that method in place of both
                    // amounts.
                    ExpensesHcsaBalance = "Only " + SubmitNewClaimState.HcsaClaims.HCSARiskMethod + " supported";
                    ExpensesHcsaPayable = "Only " + SubmitNewClaimState.HcsaClaims.HCSARiskMethod + " supported";
                }
            }
        }

        #endregion

        #region HCSAComponents
        /// <summary>
        /// Loads the HCSA state.
        /// If member has hcsa and claim type is not HCSA then hcsa is available for selection.
        /// Set yes/no selection
        /// </summary>
        private void LoadHcsaState()
        {
            // The HCSA question is offered only to members with HCSA who are making a claim that
            // is not HCSA.
            if (ApplicationState.MemberSummary.IsHCSAAvailable
                && SubmitNewClaimState.ClaimType != ClaimType.HcsaClaim)
            {
                HcsaAvailable = true;

                // A null UseHcsaForUnpaid leaves both options unselected, which keeps Next
                // disabled until the user chooses.
                if (SubmitNewClaimState.UseHcsaForUnpaid.HasValue)
                {
                    if (SubmitNewClaimState.UseHcsaForUnpaid.Value)
                    {
                        UseHcsaYesSelected = true;
                    }
                    else
                    {
                        UseHcsaNoSelected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [HCSA available].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [HCSA available]; otherwise, <c>false</c>.
        /// </value>
        public bool HcsaAvailable
        {
            get => _HcsaAvailable;
            set => SetProperty(ref _HcsaAvailable, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use HCSA yes selected].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [use HCSA yes selected]; otherwise, <c>false</c>.
        /// </value>
        public bool UseHcsaYesSelected
        {
            get => _UseHcsaYesSelected;
            set
            {
                SetProperty(ref _UseHcsaYesSelected, value);
                // Uses the same mutual exclusion as the banking choices, and the choice is also
                // stored in the state. Setting false stores nothing.
                if (value)
                {
                    SetProperty(ref _UseHcsaNoSelected, !value, nameof(UseHcsaNoSelected));
                    SubmitNewClaimState.UseHcsaForUnpaid = true;
                }
                UpdateStateAndUI();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [use HCSA no selected].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [use HCSA no selected]; otherwise, <c>false</c>.
        /// </value>
        public bool UseHcsaNoSelected
        {
            get => _UseHcsaNoSelected;
            set
            {
                SetProperty(ref _UseHcsaNoSelected, value);
                if (value)
                {
                    // Clears Yes through SetProperty only, so the Yes setter does not run and the
                    // state keeps the value false.
                    SetProperty(ref _UseHcsaYesSelected, !value, nameof(UseHcsaYesSelected));
                    SubmitNewClaimState.UseHcsaForUnpaid = false;
                }
                UpdateStateAndUI();
            }
        }
        /// <summary>
        /// Gets the use HCSA no tapped command.
        /// </summary>
        /// <value>
        /// The use HCSA no tapped command.
        /// </value>
        public Command UseHcsaNoTappedCommand
        {
            get
            {
                return _UseHcsaNoTappedCommand ?? (_UseHcsaNoTappedCommand = new Command(() =>
                {
                    TrackUserInteractionEvent(nameof(UseHcsaNoTappedCommand));
                    UseHcsaNoSelected = true;
                }));
            }
        }

        /// <summary>
        /// Gets the use HCSA yes tapped command.
        /// </summary>
        /// <value>
        /// The use HCSA yes tapped command.
        /// </value>
        public Command UseHcsaYesTappedCommand
        {
            get
            {
                return _UseHcsaYesTappedCommand ?? (_UseHcsaYesTappedCommand = new Command(() =>
                {
                    TrackUserInteractionEvent(nameof(UseHcsaYesTappedCommand));
                    UseHcsaYesSelected = true;
                }));
            }
        }
        #endregion
    }
}
