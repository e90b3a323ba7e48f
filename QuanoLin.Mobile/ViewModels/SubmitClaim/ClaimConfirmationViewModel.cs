/*
 * Fills the confirmation screen after a claim is submitted. SetClaimConfirmation wraps the result
 * and picks one of three layouts by status: audited, pending, or everything else. It then sets the
 * claim-line count, the claimant, the service type and formatted amounts from the shared
 * submit-claim state. The parsed claim id is the reference number for the email request, and the
 * claim-lines screen receives the confirmation's lines. The profile image is looked up the first
 * time it is read.
 */
using Microsoft.AppCenter.Crashes;
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources.SubmitClaim;
using QuanoLin.Mobile.Views.SubmitClaim;
using QuanoLin.Mobile.Views.SubmitClaim.Hcsa;
using SymeFen.Mobile.Core;
using SymeFen.Mobile.Core.Manager;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim
{
    public class ClaimConfirmationViewModel : ClaimConfirmationBaseViewModel<ClaimConfirmationViewResources>
    {
        private string _ClaimantName = "";
        public string ClaimantName
        {
            get => _ClaimantName;
            set => this.SetProperty(ref _ClaimantName, value, nameof(this.ClaimantName));
        }

        private string _ServiceType = "";
        public string ServiceType
        {
            get => _ServiceType;
            set => this.SetProperty(ref _ServiceType, value, nameof(this.ServiceType));
        }

        private string _SubmittedAmount = "";
        public string SubmittedAmount
        {
            get => _SubmittedAmount;
            set => this.SetProperty(ref _SubmittedAmount, value, nameof(this.SubmittedAmount));
        }

        private string _TotalPaid = "";
        public string TotalPaid
        {
            get => _TotalPaid;
            set => this.SetProperty(ref _TotalPaid, value, nameof(this.TotalPaid));
        }

        private string _HCSAPaid = "";
        public string HCSAPaid
        {
            get => _HCSAPaid;
            set => this.SetProperty(ref _HCSAPaid, value, nameof(this.HCSAPaid));
        }

        private bool _HCSAVisible;
        public bool HCSAVisible
        {
            get => _HCSAVisible;
            set => this.SetProperty(ref _HCSAVisible, value, nameof(this.HCSAVisible));
        }

        /// <summary>
        /// There is no setter: SetProfileImage fills this field, and no change notification is
        /// raised for ProfileImage itself.
        /// </summary>
        private ImageSource profileImage;
        public ImageSource ProfileImage
        {
            get
            {
                // Reading the property starts the lookup, and once an image is found later reads
                // skip it.
                SetProfileImage();

                return profileImage;
            }
        }

        private bool _ProfileImageAvailable;
        public bool ProfileImageAvailable
        {
            get => _ProfileImageAvailable;
            set => this.SetProperty(ref _ProfileImageAvailable, value, nameof(this.ProfileImageAvailable));
        }

        private bool _ShowClaimSummaryDetails;
        public bool ShowClaimSummaryDetails
        {
            get => _ShowClaimSummaryDetails;
            set => this.SetProperty(ref _ShowClaimSummaryDetails, value, nameof(this.ShowClaimSummaryDetails));
        }


        private bool _ClaimLineTextVisible;
        public bool ClaimLineTextVisible
        {
            get => _ClaimLineTextVisible;
            set => this.SetProperty(ref _ClaimLineTextVisible, value, nameof(this.ClaimLineTextVisible));
        }

        private string _AuditInstructionsText = "";
        public string AuditInstructionsText
        {
            get => _AuditInstructionsText;
            set => this.SetProperty(ref _AuditInstructionsText, value, nameof(this.AuditInstructionsText));
        }

        private bool _AuditVisible;
        public bool AuditVisible
        {
            get => _AuditVisible;
            set => this.SetProperty(ref _AuditVisible, value, nameof(this.AuditVisible));
        }

        private string _AuditEmail = "";
        public string AuditEmail
        {
            get => _AuditEmail;
            set => this.SetProperty(ref _AuditEmail, value, nameof(this.AuditEmail));
        }

        private string _AuditFax = "";
        public string AuditFax
        {
            get => _AuditFax;
            set => this.SetProperty(ref _AuditFax, value, nameof(this.AuditFax));
        }

        private string _AuditMail = "";
        public string AuditMail
        {
            get => _AuditMail;
            set => this.SetProperty(ref _AuditMail, value, nameof(this.AuditMail));
        }

        private SubmitAClaimConfirmationObservable _ClaimConfirmation;
        public SubmitAClaimConfirmationObservable ClaimConfirmation
        {
            get => _ClaimConfirmation;
            set => this.SetProperty(ref _ClaimConfirmation, value, nameof(this.ClaimConfirmation));
        }

        internal override Task OnClaimLinesTapped()
        {
            // ClaimConfirmation must already be set by SetClaimConfirmation before the lines can
            // be opened.
            return this.SubmitClaimNavigation.PushAsync(new ClaimConfirmationClaimLinesView(this.ClaimConfirmation.Item.ClaimLines));
        }

        internal override List<int> GetClaimConfirmationReferenceNumber()
        {
            var returnList = new List<int>();

            // A non-numeric id gives an empty list. For example, "12345" gives [12345], while
            // "A-1" gives [].
            if (Int32.TryParse(this.ClaimConfirmation.Item.ClaimId, out var id))
            {
                returnList.Add(id);
            }

            return returnList;
        }

        public void SetClaimConfirmation(SubmitAClaimConfirmation claimConfirmation)
        {
            this.ClaimConfirmation = new SubmitAClaimConfirmationObservable(claimConfirmation);

            // The audited check runs first, so a claim that is both audited and pending gets the
            // audited layout.
            if (claimConfirmation.IsAudited())
            {
                ConfirmationTitle = this.StringResources.ConfirmationTitleAudited;
                ConfirmationText = "";
                ConfirmationHeaderImage = "resource://QuanoLin.Mobile.Images.SubmitClaim.status-audit.svg";
                ConfirmationFullText = this.StringResources.ConfirmationFullTextAudited;

                // Builds the first instruction line, with null treated as empty, then a blank
                // line, then three bulleted lines.
                var sb = new StringBuilder();
                sb.AppendLine(this.StringResources.Instructions1Text ?? "");
                sb.AppendLine();
                sb.AppendLine($"• {StringResources.Instructions2Text}");
                sb.AppendLine($"• {StringResources.Instructions3Text}");
                sb.AppendLine($"• {StringResources.Instructions4Text}");

                AuditInstructionsText = sb.ToString();
                // The audit contact details are fixed values here rather than string resources.
                AuditEmail = "audit@claims-office.example";
                AuditFax = "(555)010-0199";
                AuditMail = "Claims Audit Office - 100 Sample Street, Unit 1, Sampletown, ON A1A 1A1";
                AuditVisible = true;
            }
            else if (claimConfirmation.IsPending())
            {
                ConfirmationTitle = StringResources.ConfirmationTitlePended;
                ConfirmationText = "";
                ConfirmationHeaderImage = "resource://QuanoLin.Mobile.Images.SubmitClaim.status-pending.svg";
                ConfirmationFullText = "";

                // A pending claim shows the summary and claim-line text only for new claims, and
                // other claim types keep both flags at their defaults.
                if (this.SubmitNewClaimState.ClaimType == ClaimType.NewClaim)
                {
                    ClaimLineTextVisible = claimConfirmation.ClaimLines != null;
                    ShowClaimSummaryDetails = true;
                }
            }
            else
            {
                // Any other status is treated as processed, and both the summary and the
                // claim-line text are always shown.
                ConfirmationTitle = StringResources.ConfirmationTitleApprovedRejected;
                ConfirmationText = StringResources.ConfirmationTextApprovedRejected;
                ConfirmationHeaderImage = "resource://QuanoLin.Mobile.Images.SubmitClaim.status-processed.svg";
                ConfirmationFullText = StringResources.ConfirmationFullTextApprovedRejected;
                ShowClaimSummaryDetails = true;
                ClaimLineTextVisible = true;
            }

            // The count is set for every status. For example, three lines passes 3 into the
            // ClaimLinesText format string.
            if (claimConfirmation.ClaimLines != null)
            {
                ClaimLineText = string.Format(StringResources.ClaimLinesText, claimConfirmation.ClaimLines.Count);
            }

            // With no selected dependent, the claimant name becomes null.
            ClaimantName = this.SubmitNewClaimState.SelectedDependent?.Name;

            // Extended health care with a chosen service type shows the category name, and every
            // other case falls back to the benefit type name.
            if (this.SubmitNewClaimState.SelectedBenefit.BenefitType.IsExtendedHealthCare() && this.SubmitNewClaimState.SelectedServiceType != null)
            {
                ServiceType = this.SubmitNewClaimState.SelectedServiceType.BenefitCategory.Name;
            }
            else
            {
                ServiceType = this.SubmitNewClaimState.SelectedBenefit.BenefitType.Name;
            }

            // All three amounts are formatted even when the summary stays hidden.
            SubmittedAmount = claimConfirmation.SubmittedAmount.ToCurrency();
            TotalPaid = claimConfirmation.PaidAmount.ToCurrency();
            HCSAPaid = claimConfirmation.PaidByHCSA.ToCurrency();

            // The HCSA line follows the member's availability only when the summary is shown, and
            // otherwise keeps its earlier value.
            if (ShowClaimSummaryDetails)
            {
                HCSAVisible = this.ApplicationState.MemberSummary.IsHCSAAvailable;
            }
        }

        private void SetProfileImage()
        {
            if (this.profileImage == null)
            {
                // With no selected dependent, memberId is null and is passed on as it is.
                var memberId = this.SubmitNewClaimState.SelectedDependent?.Dependent.DepId.ToString();

                var path = SingletonManager<ApplicationState>.Default.GetProfileImagePath(memberId);

                // When no path is found, the image stays null and the lookup runs again on the
                // next read.
                if (path != null)
                {
                    profileImage = ImageSource.FromFile(path);
                    ProfileImageAvailable = true;
                }
            }
        }
    }
}
