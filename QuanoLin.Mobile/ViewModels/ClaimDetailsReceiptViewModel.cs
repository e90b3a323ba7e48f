/*
 * Holds the display values for a claim receipt screen, all copied from one ClaimItemObservable.
 * SetClaimItem is the only entry point: it stores the claim and copies patient name, benefit,
 * profile image, claim code, status fields and submission date into bindable properties. It then
 * resolves the relationship text against the member summary held in the shared ApplicationState
 * singleton. Until SetClaimItem runs, every value stays at its default: empty strings, false,
 * black or null.
 */
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources;
using SymeFen.Mobile.Core;
using SymeFen.Mobile.Core.Manager;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels
{
    public class ClaimDetailsReceiptViewModel : ViewModel<ClaimDetailsReceiptViewResources>
    {
        public ClaimDetailsReceiptViewModel() : base()
        {
        }

        /// <summary>
        /// The claim must be non-null and its DependentId must have at least one element, because
        /// only that first element is matched. If it equals the insured dependent id, the
        /// primary-member text is set and the method returns early. Otherwise Dependents is scanned
        /// and the first DepId match wins. If no dependent matches, Relationship keeps whatever it
        /// held before, which is an empty string on a new instance.
        /// </summary>
        public void SetClaimItem(ClaimItemObservable claim)
        {
            ClaimItem = claim;
            Name = ClaimItem.ClaimItem.PatientName;
            BenefitName = ClaimItem.ClaimItem.BenefitName;
            // The image path comes from the benefit type's English name rather than from
            // BenefitName.
            BenefitNameImagePath = ClaimItem.ClaimItem.BenefitType.NameEnglish.GetImageForBenefitName();
            ProfileImageAvailable = ClaimItem.ProfileImageAvailable;
            ProfileImage = ClaimItem.ProfileImage;
            ClaimNumber = ClaimItem.ClaimItem.ClaimCode;
            Status = ClaimItem.Status;
            StatusColor = ClaimItem.StatusColor;
            StatusImage = ClaimItem.StatusImage;
            LoadingMessage = StringResources.GetLoadingMessage("loading");
            SubmissionDate = ClaimItem.SubmittedDate;

            if (ClaimItem.ClaimItem.DependentId[0] == SingletonManager<ApplicationState>.Default.MemberSummary.InsuredDependentId)
            {
                Relationship = StringResources.PrimaryRelationshipCategoryText;
                return;
            }

            foreach (Data.Models.Dependent dependent in SingletonManager<ApplicationState>.Default.MemberSummary.Dependents)
            {
                if (dependent.DepId == ClaimItem.ClaimItem.DependentId[0])
                {
                    Relationship = dependent.Relationship;
                    break;
                }
            }
        }

        public string SubmissionDate { get { return _SubmissionDate; } set { SetProperty(ref _SubmissionDate, value); } }
        private string _SubmissionDate = "";

        public Color StatusColor { get { return _StatusColor; } set { SetProperty(ref _StatusColor, value); } }
        private Color _StatusColor = Color.Black;

        public string Status { get { return _Status; } set { SetProperty(ref _Status, value); } }
        private string _Status = "";

        public string StatusImage { get { return _StatusImage; } set { SetProperty(ref _StatusImage, value); } }
        private string _StatusImage = "";

        public string Name { get { return _Name; } set { SetProperty(ref _Name, value); } }
        private string _Name = "";

        public string ClaimNumber { get { return _ClaimNumber; } set { SetProperty(ref _ClaimNumber, value); } }
        private string _ClaimNumber = "";

        public string Relationship { get { return _Relationship; } set { SetProperty(ref _Relationship, value); } }
        private string _Relationship = "";

        public string BenefitName { get { return _BenefitName; } set { SetProperty(ref _BenefitName, value); } }
        private string _BenefitName = "";

        public string BenefitNameImagePath { get { return _BenefitNameImagePath; } set { SetProperty(ref _BenefitNameImagePath, value); } }
        private string _BenefitNameImagePath = "";

        public ImageSource ProfileImage { get { return _ProfileImage; } set { SetProperty(ref _ProfileImage, value); } }
        private ImageSource _ProfileImage;

        public bool ProfileImageAvailable { get { return _ProfileImageAvailable; } set { SetProperty(ref _ProfileImageAvailable, value); } }
        private bool _ProfileImageAvailable = false;

        /// <summary>
        /// Only this property keeps a reference to the claim; the others are copies taken when
        /// SetClaimItem ran.
        /// </summary>
        public ClaimItemObservable ClaimItem { get { return _ClaimItem; } set { SetProperty(ref _ClaimItem, value); } }
        private ClaimItemObservable _ClaimItem;
    }
}
