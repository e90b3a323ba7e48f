/*
 * Presents a claim detail for display, taking the patient, benefit, claim number and
 * explanation-of-benefits availability from the claim's first line. The profile image is loaded
 * lazily from ApplicationState on the first read of ProfileImage, using the dependent id taken
 * from that same first line. ProfileImageAvailable turns true only once a file path is found.
 */
using QuanoLin.Data.Models;
using SymeFen.Mobile.Core;
using SymeFen.Mobile.Core.Manager;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Models
 {
    public class ClaimDetailObservable:ObservableObject
    {
        string _BenefitName = "";
        string _BenefitNameImagePath = "";
        string _ClaimNumber = "";
        bool _ProfileImageAvailable;
        bool _EOBFileAvailable;
        ImageSource profileImage;
        string _PatientName = "";

        public ClaimDetailObservable(ClaimDetail claimDetail)
        {
            ClaimDetail = claimDetail;
            ClaimdId = ClaimDetail.ClaimId;
            // Only the first claim line feeds these properties. With null or empty ClaimLines the
            // strings stay empty, EOBFileAvailable stays false and DependentId stays 0, and that 0
            // then becomes the id used for the profile image lookup.
            if (ClaimDetail.ClaimLines != null && ClaimDetail.ClaimLines.Count > 0)
            {
                DependentId = ClaimDetail.ClaimLines[0].DependentId;
                PatientName = claimDetail.ClaimLines[0].PatientName;
                BenefitName = ClaimDetail.ClaimLines[0].BenefitName;
                // The icon path is derived from the benefit type's English name, not from the
                // displayed BenefitName.
                BenefitNameImagePath = ClaimDetail.ClaimLines[0].BenefitType.NameEnglish.GetImageForBenefitName();
                ClaimNumber = ClaimDetail.ClaimLines[0].ClaimCode;
                EOBFileAvailable = ClaimDetail.ClaimLines[0].explanationOfBenefitsFileExists;
            }
        }

        public ClaimDetail ClaimDetail
        {
            get;
            set;
        }

        public int DependentId
        {
            get;
            set;
        }

        public int ClaimdId
        {
            get;
            set;
        }

        public bool ProfileImageAvailable
           {
               get
               {
                   return _ProfileImageAvailable;
               }
               set
               {
                   SetProperty(ref _ProfileImageAvailable, value);
               }
           }

          public string BenefitName
          {
              get
              {
                  return _BenefitName;
              }
              set
              {
                  SetProperty(ref _BenefitName, value);
              }
          }

        public string  BenefitNameImagePath
        {
            get
            {
                return _BenefitNameImagePath;
            }
            set
            {
                SetProperty(ref _BenefitNameImagePath, value);
            }
        }

         public string ClaimNumber
          {
              get
              {
                  return _ClaimNumber;
              }
              set
              {
                  SetProperty(ref _ClaimNumber, value);
              }
          }

        public bool EOBFileAvailable
        {
            get
            {
                return _EOBFileAvailable;
            }
            set
            {
                SetProperty(ref _EOBFileAvailable, value);
            }
        }

        public string PatientName
        {
            get
            {
                return _PatientName;
            }
            set
            {
                SetProperty(ref _PatientName, value);
            }
        }

        /// <summary>
        /// Each read calls SetProfileImage first, so binding this property is what triggers
        /// loading.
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
        /// Once an image is loaded it is cached and never reloaded. While no path is returned the
        /// field stays null, so the lookup repeats on every read and ProfileImageAvailable stays
        /// false. Nothing here resets it to false.
        /// </summary>
        void SetProfileImage()
           {
            if (profileImage == null) {
                var profileImagePath = SingletonManager<ApplicationState>.Default.GetProfileImagePath(DependentId.ToString());
                if (profileImagePath != null)
                {
                    profileImage = ImageSource.FromFile(profileImagePath);
                    ProfileImageAvailable = true;
                }
            }
        }
    }
 }
