/*
 * Turns one benefit history record into display strings. The constructor copies coverage and
 * status and formats the two dates. Labels, declined text and the not-applicable text start empty
 * for callers to assign. Coverage is checked against Status at read time, so inactive records show
 * the not-applicable text instead.
 */
using QuanoLin.Data.Models;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.Models
{
    public class BenefitHistoryObservable : ObservableObject
    {
        public BenefitHistory BenefitHistory { get; set; }

        public BenefitHistoryObservable(BenefitHistory history)
        {
            BenefitHistory = history;
            Coverage = history.BenefitCoverage;
            Status = history.Status;
            // Both dates are formatted once here with the app-wide format. Later changes to the
            // wrapped record do not update these strings.
            EffectiveDate = history.BenefitEffectiveDate.ToString(AppSettings.DefaultDateFormat);
            ExpiryDate = history.BenefitExpiryDate.ToString(AppSettings.DefaultDateFormat);
        }


        /// <summary>
        /// Only stored and exposed; nothing in this class reads it.
        /// </summary>
        private bool _HideCoverage;
        public bool HideCoverage
        {
            get { return _HideCoverage; }
            set { SetProperty(ref _HideCoverage, value); }

        }
        private string _Status = "";
        public string Status
        {
            get { return _Status; }
            set { SetProperty(ref _Status, value); }

        }
        private string _NAText = "";
        public string NAText
        {
            get { return _NAText; }
            set { SetProperty(ref _NAText, value); }

        }
        private string _Coverage = "";
        public string Coverage
        {
            get
           {
               // Compares case-sensitively against exactly "Inactive" and "Inactif". Any other
               // status, including a different letter case, shows the stored coverage.
               if (Status == "Inactive" || Status == @"Inactif")
                {
                    // Returns an empty string until NAText is assigned, since its field starts as
                    // "".
                    return NAText;
                }

                return _Coverage;
            }
            // The stored value is kept even for inactive records, so if Status later changes to
            // another value, this coverage shows again.
            set { SetProperty(ref _Coverage, value); }

        }
        private string _EffectiveDate = "";
        public string EffectiveDate
        {
            get { return _EffectiveDate; }
            set { SetProperty(ref _EffectiveDate, value); }

        }
        private string _ExpiryDate = "";
        public string ExpiryDate
        {
            get { return _ExpiryDate; }
            set { SetProperty(ref _ExpiryDate, value); }

        }
        private string _CoverageLabel = "";
        public string CoverageLabel
        {
            get { return _CoverageLabel; }
            set { SetProperty(ref _CoverageLabel, value); }

        }
        private string _StatusLabel = "";
        public string StatusLabel
        {
            get { return _StatusLabel; }
            set { SetProperty(ref _StatusLabel, value); }

        }
        private string _EffectiveDateLabel = "";
        public string EffectiveDateLabel
        {
            get { return _EffectiveDateLabel; }
            set { SetProperty(ref _EffectiveDateLabel, value); }

        }
        private string _ExpiryDateLabel = "";
        public string ExpiryDateLabel
        {
            get { return _ExpiryDateLabel; }
            set { SetProperty(ref _ExpiryDateLabel, value); }
        }
        private string _BenefitDeclined = "";
        public string BenefitDeclined
        {
            get { return _BenefitDeclined; }
            set { SetProperty(ref _BenefitDeclined, value); }
        }
        private string _BenefitDeclinedLabel = "";
        public string BenefitDeclinedLabel
        {
            get { return _BenefitDeclinedLabel; }
            set { SetProperty(ref _BenefitDeclinedLabel, value); }
        }



    }
}
