/*
 * Builds the summary card for one benefit as it applies to one dependent. The constructor takes
 * benefit-wide values (type, colour, icon, coverage) from the BenefitSummary. It takes
 * dependent-specific values (status, history, dates) from the coverage entry whose DepId matches.
 * The hide flags default to showing only the expiry date, and the label and NAText strings are
 * left for callers to set.
 */
using System.Collections.Generic;
using QuanoLin.Data.Models;
using SymeFen.Mobile.Core;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Models
 {
     public class MemberBenefitSummaryObservable : ObservableObject {
        Color _BenefitTypeColor = Color.Black;
        string _BenefitTypeImagePath = "";
        string _BenefitType = "";
        string _Coverage = "";
        string _NAText = "";
        string _Status = "";
        string _EffectiveDate = "";
        string _ExpiryDate = "";
        string _CoverageLabel = "";
        string _StatusLabel = "";
        string _EffectiveDateLabel = "";
        string _ExpiryDateLabel = "";
        bool _IsHistoryAvailable;
        bool _HideCoverage;
        bool _HideEffectiveDate;
        bool _HideExpiryDate;

        /// <summary>
        /// Summary.MemberBenefitCoverage must hold an entry for dependentId. Find returns null when
        /// none matches, and the result is dereferenced right after. With duplicate entries the
        /// first match wins.
        /// </summary>
        public MemberBenefitSummaryObservable(BenefitSummary benefitSummary, int dependentId)
        {
            // Coverage and effective date start hidden while expiry is shown; callers may flip
            // these.
            HideCoverage = true;
            HideExpiryDate = false;
            HideEffectiveDate = true;
            Summary = benefitSummary;
            // DepId is assigned before the Find call because the lambda reads the DepId property,
            // not the parameter.
            DepId = dependentId;
            BenefitType = Summary.BenefitType;
            // Colour and icon are keyed on the English type name, so they do not vary with the
            // displayed language.
            BenefitTypeColor = Summary.BenefitTypeObj.NameEnglish.GetColorForItem();
            BenefitTypeImagePath = Summary.BenefitTypeObj.NameEnglish.GetImageForBenefitName();

            MemberBenefitCoverage benefitCoverage = Summary.MemberBenefitCoverage.Find(x => x.DepId == DepId);
            IsHistoryAvailable = benefitCoverage.IsHistoryAvailable;
            BenefitHistory = benefitCoverage.BenefitHistory;
            Status = benefitCoverage.Status;

            // Coverage is benefit-wide and comes from Summary, whereas status and dates come from
            // the dependent's entry.
            Coverage = Summary.BenefitCoverage;

            // Stored as preformatted strings; the DateTime values remain on the coverage entry
            // reached through Summary.
            EffectiveDate = benefitCoverage.BenefitEffectiveDate.ToString(AppSettings.DefaultDateFormat);
            ExpiryDate = benefitCoverage.BenefitExpiryDate.ToString(AppSettings.DefaultDateFormat);
          }


        public BenefitSummary Summary { get; set; }

        /// <summary>
        /// Taken from the dependent's coverage entry. IsHistoryAvailable is copied separately and
        /// is not derived from this list.
        /// </summary>
        public List<BenefitHistory> BenefitHistory { get; set; }

        public int DepId { get; set; }

        /// <summary>
        /// Read live from Summary, so replacing Summary changes it.
        /// </summary>
        public int BenefitId
        {
            get
            {
                return Summary.Id;
            }
        }

        public Color BenefitTypeColor
        {
            get
            {
                return _BenefitTypeColor;
            }
            set
            {
                SetProperty(ref _BenefitTypeColor, value);
            }
        }

        public bool IsHistoryAvailable
        {
            get
            {
                return _IsHistoryAvailable;
            }
            set
            {
                SetProperty(ref _IsHistoryAvailable, value);
            }
        }

        public string BenefitTypeImagePath
        {
            get
            {
                return _BenefitTypeImagePath;
            }
            set
            {
                SetProperty(ref _BenefitTypeImagePath, value);
            }
        }

         public string BenefitType
         {
             get
             {
                 return _BenefitType;
             }
             set
             {
                 SetProperty(ref _BenefitType, value);
             }
         }

         /// <summary>
         /// The getter returns NAText instead of the stored text when Status is exactly "Inactive"
         /// or "Inactif". The comparison is case-sensitive, so "inactive" still shows the coverage.
         /// The stored value is kept and reappears if Status changes to anything else.
         /// </summary>
         public string Coverage
         {
             get
             {
                if (Status == "Inactive" || Status == "Inactif") {
                    return NAText;
                }
                return _Coverage;
             }
             set
             {
                 SetProperty(ref _Coverage, value);
             }
         }

         /// <summary>
         /// Empty until a caller assigns it. Coverage returns this for inactive benefits, so an
         /// unset value shows a blank.
         /// </summary>
         public string NAText
         {
             get
             {
                 return _NAText;
             }
             set
             {
                 SetProperty(ref _NAText, value);
             }
        }

        /// <summary>
        /// Holds the dependent's status text as supplied by the coverage entry. Coverage compares
        /// against it on every read.
        /// </summary>
        public string Status
          {
              get
              {
                  return _Status;
              }
              set
              {
                  SetProperty(ref _Status, value);
              }
          }

          public string EffectiveDate
          {
              get
              {
                  return _EffectiveDate;
              }
              set
              {
                  SetProperty(ref _EffectiveDate, value);
              }
          }

          public string ExpiryDate
          {
              get
              {
                  return _ExpiryDate;
              }
              set
              {
                  SetProperty(ref _ExpiryDate, value);
              }
          }

          public string CoverageLabel
          {
              get
              {
                  return _CoverageLabel;
              }
              set
              {
                  SetProperty(ref _CoverageLabel, value);
              }
          }

          public string StatusLabel
          {
              get
              {
                  return _StatusLabel;
              }
              set
              {
                  SetProperty(ref _StatusLabel, value);
              }
          }

          public string EffectiveDateLabel
          {
              get
              {
                  return _EffectiveDateLabel;
              }
              set
              {
                  SetProperty(ref _EffectiveDateLabel, value);
              }
          }

          public string ExpiryDateLabel
          {
              get
              {
                  return _ExpiryDateLabel;
              }
              set
              {
                  SetProperty(ref _ExpiryDateLabel, value);
              }
          }

          public bool HideCoverage
          {
              get
              {
                  return _HideCoverage;
              }
              set
              {
                  SetProperty(ref _HideCoverage, value);
              }
          }

        public bool HideEffectiveDate
        {
            get
            {
                return _HideEffectiveDate;
            }
            set
            {
                SetProperty(ref _HideEffectiveDate, value);
            }
        }

        public bool HideExpiryDate
        {
            get
            {
                return _HideExpiryDate;
            }
            set
            {
                SetProperty(ref _HideExpiryDate, value);
            }
        }
    }
 }
