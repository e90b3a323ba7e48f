/*
 * Wraps a member prior-authorization record for display and derives every shown value in the
 * constructor. It takes the drug name and its uppercase first letter from the title. Sentinel
 * strings in PdfUrl and LogoUrl mark a missing form or logo. Otherwise those paths are composed
 * into full URLs by the resources API service, and the logo is loaded as a URI image source.
 * PlaceHolderDrugLogo and EmailIcon are not set here.
 */
using QuanoLin.Data.Models.Member;
using SymeFen.Mobile.Core;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Models
{
    public class PriorAuthObservable : ObservableObject
    {
        bool _IsDrugLogoAvailable;
        public bool IsDrugLogoAvailable
        {
            get => _IsDrugLogoAvailable;
            set => SetProperty(ref _IsDrugLogoAvailable, value);
        }

        bool _IsPrioAuthFormAvailable;
        public bool IsPrioAuthFormAvailable
        {
            get => _IsPrioAuthFormAvailable;
            set => SetProperty(ref _IsPrioAuthFormAvailable, value);
        }

        ImageSource _EmailIcon;
        public ImageSource EmailIcon
        {
            get => _EmailIcon;
            set => SetProperty(ref _EmailIcon, value);
        }

        /// <summary>
        /// Plain property without change notification; it keeps the source record for later use.
        /// </summary>
        public MemberPriorAuth PriorAuth { get; set; }

        string _DrugName = string.Empty;
        public string DrugName
        {
            get => _DrugName;
            set => SetProperty(ref _DrugName, value);
        }

        ImageSource _PlaceHolderDrugLogo;
        public ImageSource PlaceHolderDrugLogo
        {
            get => _PlaceHolderDrugLogo;
            set => SetProperty(ref _PlaceHolderDrugLogo, value);
        }

        ImageSource _DrugLogo;
        public ImageSource DrugLogo
        {
            get => _DrugLogo;
            set => SetProperty(ref _DrugLogo, value);
        }

        string _PriorAuthFormUrl = string.Empty;
        public string PriorAuthFormUrl
        {
            get => _PriorAuthFormUrl;
            set => SetProperty(ref _PriorAuthFormUrl, value);
        }

        string _Initial = string.Empty;
        public string Initial
        {
            get => _Initial;
            set => SetProperty(ref _Initial, value);
        }

        public PriorAuthObservable(MemberPriorAuth priorAuth)
        {
            PriorAuth = priorAuth;
            DrugName = priorAuth.Title;
            // Initial stays empty when Title is null or empty; a title of "aspirin" gives "A".
            if (!string.IsNullOrEmpty(DrugName))
                Initial = DrugName[0].ToString().ToUpper();
            // The comparison is exact and case-sensitive. Any other value, including null or
            // empty, counts as an available form and is passed to GetComposedURL.
            if (PriorAuth.PdfUrl == "NO_PDF_FILE_NAME_AVAILABLE")
                IsPrioAuthFormAvailable = false;
            else
            {
                IsPrioAuthFormAvailable = true;
                PriorAuthFormUrl = ApiServicesManager.Default.ResourcesApiService.GetComposedURL(priorAuth.PdfUrl);
            }

            if (priorAuth.LogoUrl == "NO_CONTENT_AVAILABLE")
                IsDrugLogoAvailable = false;
            else
            {
                IsDrugLogoAvailable = true;
                // new Uri throws if the composed string is not an absolute URI, which aborts
                // construction.
                DrugLogo = ImageSource.FromUri(new System.Uri(ApiServicesManager.Default.ResourcesApiService.GetComposedURL(priorAuth.LogoUrl)));
            }
        }
    }
}
