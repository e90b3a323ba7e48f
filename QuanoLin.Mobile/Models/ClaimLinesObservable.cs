/*
 * Wraps one submitted claim line for display in a claim confirmation list. The constructor works
 * out a title, a status icon and color, a reason-code flag and a procedure label once. It reads
 * the shared application state singleton for the member's HCSA availability, the claim type and
 * the selected benefit, so that state must be filled in before a line is built. Later changes to
 * Item or to the application state do not update the derived properties.
 */
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Mobile.ViewResources.SubmitClaim;
using SymeFen.Mobile.Core;
using SymeFen.Mobile.Core.Manager;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Models
{
    public class ClaimLinesObservable : ObservableObject
    {
        private bool _ReasonCodesAvailable = false;
        private bool _HcsaAvailable = false;
        private string _ProcDescriptionText = "";
        private bool _ProcDescriptionTextVisible = true;
        private string _StatusImage = "";
        private Color _StatusColor = Color.Black;
        private string _TitleText = "";

        /// <summary>
        /// The parameterless form sets nothing, leaving Item null and every display property at its
        /// field default.
        /// </summary>
        public ClaimLinesObservable() { }
        public ClaimLinesObservable(ClaimLines item, ClaimConfirmationClaimLinesViewResources stringResources)
        {
            Item = item;
            StringResources = stringResources;

            HcsaAvailable = SingletonManager<QuanoLin.Mobile.ApplicationState>.Default.MemberSummary.IsHCSAAvailable;

            TitleText = $"{StringResources.ClaimLineCellText} {item.ClaimLineId}";
            // ExplanationOfBenefits must be non-null, and any entry at all turns on the
            // reason-code section.
            ReasonCodesAvailable = item.ExplanationOfBenefits.Count > 0;

            // Item must be assigned before this call, because the status is read from it.
            SetStatusImage();

            // The HCSA check comes first, so SelectedBenefit is not read for HCSA claims; if no
            // branch matches, the label stays empty but visible.
            if (SingletonManager<QuanoLin.Mobile.ApplicationState>.Default.SubmitNewClaimState.ClaimType == ClaimType.HcsaClaim)
            {
                ProcDescriptionTextVisible = false;
            }
            else if (SingletonManager<QuanoLin.Mobile.ApplicationState>.Default.SubmitNewClaimState.SelectedBenefit.BenefitType.IsExtendedHealthCare())
            {
                ProcDescriptionText = StringResources.ProcedureDescriptionText;
            }
            else if (SingletonManager<QuanoLin.Mobile.ApplicationState>.Default.SubmitNewClaimState.SelectedBenefit.BenefitType.IsDrug())
            {
                ProcDescriptionText = StringResources.DINText;
            }
            else if (SingletonManager<QuanoLin.Mobile.ApplicationState>.Default.SubmitNewClaimState.SelectedBenefit.BenefitType.IsDental())
            {
                ProcDescriptionText = StringResources.ProcedureCodeText;
            }
        }

        public ClaimLines Item { get; set; }
        public ClaimConfirmationClaimLinesViewResources StringResources { get; set; }
        public string ProcDescriptionText { get => _ProcDescriptionText; set => SetProperty(ref _ProcDescriptionText, value); }
        public bool ProcDescriptionTextVisible { get => _ProcDescriptionTextVisible; set => SetProperty(ref _ProcDescriptionTextVisible, value); }
        public bool ReasonCodesAvailable { get => _ReasonCodesAvailable; set => SetProperty(ref _ReasonCodesAvailable, value); }
        public string StatusImage { get => _StatusImage; set => SetProperty(ref _StatusImage, value); }
        public Color StatusColor { get => _StatusColor; set => SetProperty(ref _StatusColor, value); }
        public string TitleText { get => _TitleText; set => SetProperty(ref _TitleText, value); }
        public bool HcsaAvailable { get => _HcsaAvailable; set => SetProperty(ref _HcsaAvailable, value); }

        private void SetStatusImage()
        {
            // A line that is neither approved nor rejected keeps the empty image and the black
            // color.
            if (Item.IsApproved())
            {
                StatusImage = "resource://QuanoLin.Mobile.Images.Home.approved.svg";
                StatusColor = Color.FromHex("#FF438D48");
            }
            else if (Item.IsRejected())
            {
                StatusImage = "resource://QuanoLin.Mobile.Images.Home.rejected.svg";
                StatusColor = Color.FromHex("#FFE1214F");
            }
        }
    }
}
