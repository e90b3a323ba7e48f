/*
 * Holds the display values for one claim line's detail screen. A caller first invokes one of the
 * two SetClaimLine overloads. They copy status, messages, amounts and dates from the line into
 * bindable properties, and the patient, benefit, profile and claim-number values from either a
 * claim detail or a claim item. Both overloads then look up the patient's relationship in the
 * member summary held in the application state. Two commands let the user email about, or open,
 * the explanation of benefits, and the second one reads the claim line set earlier.
 */
using System.Collections.Generic;
using QuanoLin.Mobile.ViewResources;
using Xamarin.Essentials;
using Xamarin.Forms;
using SymeFen.Mobile.Core.Manager;
using QuanoLin.Mobile.Models;
using QuanoLin.Data.Models;


namespace QuanoLin.Mobile.ViewModels
{
    public class ClaimLineDetailsViewModel : ViewModel<ClaimLineDetailsViewResources>
    {
        public ClaimLineDetailsViewModel()
        {
            // The claim type label is read once here from the common resources. It has no setter,
            // so it never changes or raises a change notification.
            ClaimTypeText = StringResources.GetCommonField("claimItem_ClaimType");
        }

        /// <summary>
        /// These backing fields start empty (black for the colour), so bindings show blank values
        /// until SetClaimLine fills them.
        /// </summary>
        Color _StatusColor = Color.Black;
        string _Status = "";
        string _StatusImage = "";
        string _Name = "";
        string _ServiceDescription = "";
        string _PayeeType = "";
        string _ProcessDate = "";
        string _ServiceDate = "";
        string _ClaimType = "";
        string _SubmittedAmount = "";
        string _PaidAmount = "";
        string _ClaimNumber = "";
        string _Relationship = "";
        string _BenefitName ="";
        string _BenefitNameImagePath ="";

        bool _EOBFileAvailable = false;
        Xamarin.Forms.Command _EOBEmailTappedCommand;
        Xamarin.Forms.Command _explainationOfBenefitsTappedCommand;
        public Xamarin.Forms.Command EOBEmailTappedCommand
        {
            get
            {
                // Built once on first access. The message has an empty subject and body and a
                // single recipient taken from the resource field, and the platform mail composer
                // is opened with it.
                return _EOBEmailTappedCommand ?? (_EOBEmailTappedCommand = new Xamarin.Forms.Command(async () =>
                {
                    TrackUserInteractionEvent("EOBEmailTappedCommand");

                    EmailMessage _Email = new EmailMessage { Subject="",
                                                             Body="",
                                                             To = new List<string>(){StringResources.GetNonPropertyField("explainationOfBenefitsEmail")}
                                                            };
                    await Xamarin.Essentials.Email.ComposeAsync(_Email);
                }));
            }
        }


        public Xamarin.Forms.Command ExplainationOfBenefitsTappedCommand
        {
            get
            {
                // Appends the wrapped claim line's EobUrl to a fixed base address and opens the
                // result in the device browser. ClaimLine must already be set by SetClaimLine,
                // because it is dereferenced here.
                return _explainationOfBenefitsTappedCommand ?? (_explainationOfBenefitsTappedCommand = new Xamarin.Forms.Command(() =>
                {
                    TrackUserInteractionEvent("ExplainationOfBenefitsTappedCommand");
                    
                    Device.OpenUri(new System.Uri("https://api.benefits.example"+ClaimLine.ClaimLine.EobUrl));
                }));
            }
        }
        

        /// <summary>
        /// Mirrors the claim line's explanation-of-benefits file flag, which SetClaimLine copies
        /// in.
        /// </summary>
        public bool EOBFileAvailable
        {
            get { return _EOBFileAvailable; }
            set { SetProperty(ref _EOBFileAvailable, value); }
        }

        bool _ClaimLineMessagesAvailable = false;
        /// <summary>
        /// Copied from the claim line alongside ClaimLineMessages.
        /// </summary>
        public bool ClaimLineMessagesAvailable
        {
            get { return _ClaimLineMessagesAvailable; }
            set { SetProperty(ref _ClaimLineMessagesAvailable, value); }
        }
        public List<string> _ClaimLineMessages;
        public List<string> ClaimLineMessages
        {
            get { return _ClaimLineMessages; }
            set { SetProperty(ref _ClaimLineMessages, value); }
        }

        public Color StatusColor
        {
            get { return _StatusColor; }
            set { SetProperty(ref _StatusColor, value); }
        }
        public string Status
        {
            get { return _Status; }
            set { SetProperty(ref _Status, value); }
        }

        public string StatusImage
        {
            get { return _StatusImage; }
            set { SetProperty(ref _StatusImage, value); }
        }
        public string Name
        {
            get { return _Name; }
            set { SetProperty(ref _Name, value); }
        }
        public string ServiceDescription
        {
            get { return _ServiceDescription; }
            set { SetProperty(ref _ServiceDescription, value); }
        }
        public string PayeeType
        {
            get { return _PayeeType; }
            set { SetProperty(ref _PayeeType, value); }
        }
        public string ProcessDate
        {
            get { return _ProcessDate; }
            set { SetProperty(ref _ProcessDate, value); }
        }
        public string ServiceDate
        {
            get { return _ServiceDate; }
            set { SetProperty(ref _ServiceDate, value); }
        }

        /// <summary>
        /// A fixed label paired with the ClaimType value below, set only in the constructor.
        /// </summary>
        public string ClaimTypeText { get; }

        public string ClaimType
        {
            get { return _ClaimType; }
            set { SetProperty(ref _ClaimType, value); }
        }
        public string SubmittedAmount
        {
            get { return _SubmittedAmount; }
            set { SetProperty(ref _SubmittedAmount, value); }
        }
        public string PaidAmount
        {
            get { return _PaidAmount; }
            set { SetProperty(ref _PaidAmount, value); }
        }
        public string ClaimNumber
        {
            get { return _ClaimNumber; }
            set { SetProperty(ref _ClaimNumber, value); }
        }
        public string Relationship
        {
            get { return _Relationship; }
            set { SetProperty(ref _Relationship, value); }
        }
        public string BenefitName
        {
            get { return _BenefitName; }
            set { SetProperty(ref _BenefitName, value); }
        }
        public string BenefitNameImagePath
        {
            get { return _BenefitNameImagePath; }
            set { SetProperty(ref _BenefitNameImagePath, value); }
        }

        ImageSource _ProfileImage;
        public ImageSource ProfileImage
        {
            get { return _ProfileImage; }
            set { SetProperty(ref _ProfileImage, value); }
        }

        bool _ProfileImageAvailable = false;
        public bool ProfileImageAvailable
        {
            get { return _ProfileImageAvailable; }
            set { SetProperty(ref _ProfileImageAvailable, value); }
        }


        /// <summary>
        /// The source line is kept so the explanation-of-benefits command can reach its wrapped
        /// model after SetClaimLine returns.
        /// </summary>
        ClaimLineObservable _ClaimLine = null;
        public ClaimLineObservable ClaimLine
        {
            get { return _ClaimLine; }
            set { SetProperty(ref _ClaimLine, value); }
        }

        /// <summary>
        /// Set only by the claim-item overload of SetClaimLine; it stays null when the claim-detail
        /// overload is used.
        /// </summary>
        ClaimItemObservable _ClaimItem = null;
        public ClaimItemObservable ClaimItem
        {
            get { return _ClaimItem; }
            set { SetProperty(ref _ClaimItem, value); }
        }

        /// <summary>
        /// Set only by the claim-detail overload of SetClaimLine; it stays null when the claim-item
        /// overload is used.
        /// </summary>
        ClaimDetailObservable _ClaimDetail = null;
        public ClaimDetailObservable ClaimDetail
        {
            get { return _ClaimDetail; }
            set { SetProperty(ref _ClaimDetail, value); }
        }



        /// <summary>
        /// Fills every display property from a claim line plus its claim detail. The line supplies
        /// status, messages, service description, payee, dates, claim type and amounts. The detail
        /// supplies patient name, benefit, image path, profile image and claim number. Amounts pass
        /// through ToCurrency, so the view receives formatted strings.
        /// </summary>
        public void SetClaimLine(ClaimLineObservable claimLine, ClaimDetailObservable claimDetail)
        {
            // These properties are assigned first because every later step reads through them
            // rather than through the parameters.
            ClaimLine = claimLine;
            ClaimDetail = claimDetail;

            Status =  ClaimLine.Status;
            StatusColor = ClaimLine.StatusColor;
            StatusImage = ClaimLine.StatusImage;

            ClaimLineMessages = ClaimLine.ClaimLineMessages;
            ClaimLineMessagesAvailable = ClaimLine.ClaimLineMessagesAvailable;

            Name = ClaimDetail.PatientName;
            BenefitName = ClaimDetail.BenefitName;
            BenefitNameImagePath = ClaimDetail.BenefitNameImagePath;

            ProfileImage = ClaimDetail.ProfileImage;
            ProfileImageAvailable = ClaimDetail.ProfileImageAvailable;

            ClaimNumber = ClaimDetail.ClaimNumber;
            ServiceDescription = ClaimLine.ServiceDescription;
            PayeeType = ClaimLine.PayeeType;
            ProcessDate = ClaimLine.ProcessDate;
            ServiceDate = ClaimLine.ServiceDate;

            SubmittedAmount = ClaimLine.SubmittedAmount.ToCurrency();
            PaidAmount = ClaimLine.PaidAmount.ToCurrency();
            ClaimType = ClaimLine.ClaimType;

            EOBFileAvailable = ClaimLine.ClaimLine.explanationOfBenefitsFileExists;

            // If the claim's dependent is the insured member, the primary relationship label is
            // used. Otherwise the member's dependents are searched for a matching DepId, and the
            // first match's Relationship is taken. When no dependent matches, Relationship keeps
            // the value it already had, which is an empty string on a fresh instance.
            if (ClaimDetail.DependentId == SingletonManager<ApplicationState>.Default.MemberSummary.InsuredDependentId)
            {
                Relationship = StringResources.PrimaryRelationshipCategoryText;
            }
            else
            {
                foreach (Dependent dependent in SingletonManager<ApplicationState>.Default.MemberSummary.Dependents)
                {
                    if (dependent.DepId == ClaimDetail.DependentId)
                    {
                        Relationship = dependent.Relationship;
                        break;
                    }
                }
            }


        }

        /// <summary>
        /// Fills the same properties as the claim-detail overload, but patient, benefit and claim
        /// number come from the claim item's wrapped model. The claim number is its ClaimCode, and
        /// the benefit image path is derived from the benefit type's English name through
        /// GetImageForBenefitName.
        /// </summary>
        public void SetClaimLine(ClaimLineObservable claimLine, ClaimItemObservable claimItem)
        {
            ClaimLine = claimLine;
            ClaimItem = claimItem;

            Status =  ClaimLine.Status;
            StatusColor = ClaimLine.StatusColor;
            StatusImage = ClaimLine.StatusImage;

            ClaimLineMessages = ClaimLine.ClaimLineMessages;
            ClaimLineMessagesAvailable = ClaimLine.ClaimLineMessagesAvailable;

            Name = ClaimItem.ClaimItem.PatientName;
            BenefitName = ClaimItem.ClaimItem.BenefitName;
            BenefitNameImagePath = ClaimItem.ClaimItem.BenefitType.NameEnglish.GetImageForBenefitName();

            ProfileImageAvailable = ClaimItem.ProfileImageAvailable;
            ProfileImage = ClaimItem.ProfileImage;

            ClaimNumber = ClaimItem.ClaimItem.ClaimCode;
            ServiceDescription = ClaimLine.ServiceDescription;
            PayeeType = ClaimLine.PayeeType;
            ProcessDate = ClaimLine.ProcessDate;
            ServiceDate = ClaimLine.ServiceDate;

            SubmittedAmount = ClaimLine.SubmittedAmount.ToCurrency();
            PaidAmount = ClaimLine.PaidAmount.ToCurrency();
            ClaimType = ClaimLine.ClaimType;

            EOBFileAvailable = ClaimLine.ClaimLine.explanationOfBenefitsFileExists;

            // Only the first entry of the item's DependentId list is compared, both against the
            // insured member and in the dependents search. An unmatched id leaves Relationship
            // unchanged.
            if (ClaimItem.ClaimItem.DependentId[0]  == SingletonManager<ApplicationState>.Default.MemberSummary.InsuredDependentId)
            {
                Relationship = StringResources.PrimaryRelationshipCategoryText;
            }
            else
            {
                foreach (Dependent dependent in SingletonManager<ApplicationState>.Default.MemberSummary.Dependents)
                {
                    if (dependent.DepId == ClaimItem.ClaimItem.DependentId[0])
                    {
                        Relationship = dependent.Relationship;
                        break;
                    }
                }
            }


        }

    }
}
