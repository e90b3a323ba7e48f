/*
 * Wraps either a unit maximum or a dollar maximum from a benefit's details as bindable display
 * strings plus a usage percentage. Each constructor fills the same display properties from its own
 * source, formats dates with AppSettings.DefaultDateFormat, and keeps that source in the matching
 * public field while the other field stays null. The label strings such as ToText and TBDText
 * start empty and are assigned by callers. Period combines them with the dates each time it is
 * read.
 */
using System;
using QuanoLin.Data.Models;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.Models
 {
    public class BenefitMaxObservable : ObservableObject
    {
        string _CategoryDescription = "";
        string _StartPeriodDate = "";
        string _EndPeriodDate = "";
        string _MaximumAmmount = "";
        string _SpentAmount = "";
        string _AvailableAmount = "";
        string _PeriodText = "";
        float _PercentageUsed;
        string _ToText = "";
        string _AvailableText = "";
        string _UsedText = "";
        string _TBDText = "";
        /// <summary>
        /// Set only by the unit constructor. Period checks it for the open-ended date sentinels.
        /// </summary>
        public BenefitDetailsUnitMaximum UnitMaximum;
        /// <summary>
        /// Set only by the dollar constructor, so on every instance built here exactly one of these
        /// two fields is null.
        /// </summary>
        public BenefitDetailsDollarMaximum DollarMaximum;

        public BenefitMaxObservable(BenefitDetailsUnitMaximum unitMax)
        {
            UnitMaximum = unitMax;
            CategoryDescription = unitMax.CategoryDescription;
            // Dates are stored already formatted, so the raw DateTime values can only be reached
            // through UnitMaximum or DollarMaximum.
            StartPeriodDate = unitMax.StartPeriodDate.ToString(AppSettings.DefaultDateFormat);
            EndPeriodDate = unitMax.EndPeriodDate.ToString(AppSettings.DefaultDateFormat);
            // Unit amounts are cast to int, which truncates toward zero. A maximum of 12.9 shows
            // as "12".
            MaximumAmmount = ((int)unitMax.MaximumAmount).ToString();
            SpentAmount = ((int)unitMax.SpentAmount).ToString();
            AvailableAmount = ((int)unitMax.AvailableAmount).ToString();
            // Spent divided by maximum, scaled to a percentage and computed from the unrounded
            // amounts: 3 spent of 12 gives 25. The result is not clamped, so it goes above 100
            // when spending exceeds the maximum.
            PercentageUsed = (float)(unitMax.SpentAmount / unitMax.MaximumAmount * 100);
        }
        public BenefitMaxObservable(BenefitDetailsDollarMaximum dollarMax)
        {
            DollarMaximum = dollarMax;
            CategoryDescription = dollarMax.CategoryDescription;
            StartPeriodDate = dollarMax.StartPeriodDate.ToString(AppSettings.DefaultDateFormat);
            EndPeriodDate = dollarMax.EndPeriodDate.ToString(AppSettings.DefaultDateFormat);
            // Dollar amounts are formatted by ToCurrency instead of being truncated to int as the
            // unit amounts are.
            MaximumAmmount = dollarMax.MaximumAmount.ToCurrency();
            SpentAmount = dollarMax.SpentAmount.ToCurrency();
            AvailableAmount = dollarMax.AvailableAmount.ToCurrency();
            PercentageUsed = (float)(dollarMax.SpentAmount / dollarMax.MaximumAmount * 100);
        }

        public string CategoryDescription
        {
            get
            {
                return _CategoryDescription;
            }
            set
            {
                SetProperty(ref _CategoryDescription, value);
            }
        }

        public string StartPeriodDate
        {
            get
            {
                return _StartPeriodDate;
            }
            set
            {
                SetProperty(ref _StartPeriodDate, value);
            }
        }

        public string EndPeriodDate
        {
            get
            {
                return _EndPeriodDate;
            }
            set
            {
                SetProperty(ref _EndPeriodDate, value);
            }
        }

        /// <summary>
        /// Computed on every read rather than stored, so it reflects the current dates and ToText.
        /// Only a start of DateTime.MinValue together with an end of DateTime.MaxValue yields
        /// TBDText. If just one date is a sentinel, that sentinel is formatted like any other date.
        /// Otherwise the result is the start date, ToText and the end date joined by single spaces.
        /// </summary>
        public string Period {
            get {
                if (UnitMaximum!=null) {
                    if (UnitMaximum.StartPeriodDate==DateTime.MinValue && UnitMaximum.EndPeriodDate == DateTime.MaxValue) {
                        return TBDText;
                    }
                }
                if (DollarMaximum != null) {
                    if (DollarMaximum.StartPeriodDate == DateTime.MinValue && DollarMaximum.EndPeriodDate == DateTime.MaxValue) {
                        return TBDText;
                    }
                }
                return StartPeriodDate+" "+ToText+" "+EndPeriodDate;
            }
        }

        public string MaximumAmmount
        {
            get
            {
                return _MaximumAmmount;
            }
            set
            {
                SetProperty(ref _MaximumAmmount, value);
            }
        }


        public string SpentAmount
        {
            get
            {
                return _SpentAmount;
            }
            set
            {
                SetProperty(ref _SpentAmount, value);
            }
        }

        public string AvailableAmount
        {
            get
            {
                return _AvailableAmount;
            }
            set
            {
                SetProperty(ref _AvailableAmount, value);
            }
        }

        public string PeriodText
        {
            get
            {
                return _PeriodText;
            }
            set
            {
                SetProperty(ref _PeriodText, value);
            }
        }

        public float PercentageUsed
        {
            get
            {
                return _PercentageUsed;
            }
            set
            {
                SetProperty(ref _PercentageUsed, value);
            }
        }

        public string ToText
        {
            get
            {
                return _ToText;
            }

            set
            {
                SetProperty(ref _ToText, value);
            }
        }

        public string AvailableText
        {
            get
            {
                return _AvailableText;
            }

            set
            {
                SetProperty(ref _AvailableText, value);
            }
        }

        public string UsedText
        {
            get
            {
                return _UsedText;
            }

            set
            {
                SetProperty(ref _UsedText, value);
            }
        }

        public string TBDText
        {
            get
            {
                return _TBDText;
            }

            set
            {
                SetProperty(ref _TBDText, value);
            }
        }
    }
}
