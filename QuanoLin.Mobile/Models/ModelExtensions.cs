 /*
  * Extension methods that link the data models to the mobile UI. They cover status checks on claim
  * confirmations and claim lines, money totals, copies of claim lines and receipts shaped for
  * submission, and wrappers that turn model lists into observable collections carrying localized
  * label text. Several methods read shared state through
  * SingletonManager<ApplicationState>.Default: the selected service type, the COB flag and the
  * member summary. That state must be filled before those methods run. The submission path goes
  * through CloneForSubmission, which calls ConvertDateForSubmission. That call parses dates with
  * the culture of a lazily resolved LocalizationService. ClaimObservable lists are totalled and
  * then turned into request models by ConvertForSubmission.
  */
 using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using QuanoLin.Data.Models;
using QuanoLin.Data.Models.FileUrls;
using QuanoLin.Data.Models.Member;
using QuanoLin.Data.Models.Pension;
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Mobile.Services;
using QuanoLin.Mobile.ViewResources;
using QuanoLin.Mobile.ViewResources.SubmitClaim;
using QuanoLin.Mobile.ViewResources.SubmitClaim.Ehc;
using QuanoLin.Mobile.ViewResources.SubmitClaim.Hcsa;
using SymeFen.Mobile.Core;
using SymeFen.Mobile.Core.Manager;
using Xamarin.Forms;
using ClaimDetail = QuanoLin.Data.Models.ClaimDetail;
using ClaimLine = QuanoLin.Data.Models.ClaimLine;
using ClaimsHistory = QuanoLin.Data.Models.ClaimsHistory;

namespace QuanoLin.Mobile.Models
{
    /// <summary>
    /// Every member is a static extension method. The only mutable state is the cached localization
    /// service below, which all three date conversions share.
    /// </summary>
    public static class ModelExtensions
    {
        /// <summary>
        /// Output format for service dates sent on submission: a four-digit year, then a two-digit
        /// month and day, joined by dashes. It is fixed, so the request format does not depend on
        /// AppSettings.DefaultDateFormat or the UI culture used for parsing.
        /// </summary>
        private const string submissionDateFormat = "yyyy-MM-dd";

        /// <summary>
        /// Backing field for the lazy property below. It stays null until the first successful
        /// resolution.
        /// </summary>
        private static LocalizationService _LocalizationService;

        /// <summary>
        /// Resolved on first access from the global DependencyService instance. The `as` cast
        /// yields null if the registered ILocalizationService is not a LocalizationService. In that
        /// case the field stays null, resolution is tried again on the next access, and the date
        /// conversions fail when they read CurrentCultureInfo.
        /// </summary>
        private static LocalizationService LocalizationService =>
            _LocalizationService ?? (_LocalizationService = DependencyService.Resolve<SymeFen.Mobile.Controls.ILocalizationService>(DependencyFetchTarget.GlobalInstance) as LocalizationService);

        /// <summary>
        /// Compares against the exact English and French status strings, case-sensitively. Any
        /// other value, including null, gives false.
        /// </summary>
        public static bool IsPending(this SubmitAClaimConfirmation item)
        {
            return item.ClaimStatus == "Pending" || item.ClaimStatus == "En Attente";
        }

        /// <summary>
        /// Audited is a subset of pending: the claim must pass IsPending and also carry the reason
        /// code "15". A non-pending claim with that code still gives false.
        /// </summary>
        public static bool IsAudited(this SubmitAClaimConfirmation item)
        {
            return item.IsPending() && item.StatusRsn == "15";
        }

        /// <summary>
        /// Uses the same bilingual literal matching as IsPending, applied to the reversed status
        /// texts.
        /// </summary>
        public static bool IsReveresed(this SubmitAClaimConfirmation item)
        {
            return item.ClaimStatus == "Reversed" || item.ClaimStatus == "Entrée Annulée";
        }

        /// <summary>
        /// Bilingual exact match on ClaimStatus. The ClaimLines overloads below read Status
        /// instead.
        /// </summary>
        public static bool IsRejected(this SubmitAClaimConfirmation item)
        {
            return item.ClaimStatus == "Rejected" || item.ClaimStatus == "Rejeté";
        }

        public static bool IsApproved(this SubmitAClaimConfirmation item)
        {
            return item.ClaimStatus == "Approved" || item.ClaimStatus == "Approuvé";
        }

        /// <summary>
        /// Per-line check on the Status field of a ClaimLines item, not on the confirmation's
        /// ClaimStatus.
        /// </summary>
        public static bool IsRejected(this ClaimLines item)
        {
            return item.Status == "Rejected" || item.Status == "Rejeté";
        }

        public static bool IsApproved(this ClaimLines item)
        {
            return item.Status == "Approved" || item.Status == "Approuvé";
        }

        /// <summary>
        /// Builds new ClaimReceiptItem objects for the request and leaves the observable wrappers
        /// untouched. Path.GetFileName drops any directory part, so a local path such as
        /// "folder/sub/scan.jpg" is sent as "scan.jpg". The Content reference is assigned as is.
        /// </summary>
        public static List<ClaimReceiptItem> CloneForSubmission(this List<ClaimReceiptItemObservable> items)
        {
            return items.Select(t => new ClaimReceiptItem
            {
                Content = t.Item.Content,
                ContentType = t.Item.ContentType,
                FileExtension = t.Item.FileExtension,
                FileLength = t.Item.FileLength,
                FileName = Path.GetFileName(t.Item.FileName)
            }).ToList();
        }

        /// <summary>
        /// Sums each wrapped line through the matching per-line Total overload further down, so COB
        /// amounts are already subtracted. An empty collection gives 0.
        /// </summary>
        public static decimal Total(this BatchableObservableCollection<ExtendedHealthCareClaimLineObservable> items)
        {
            return items.Sum(t => t.Item.Total());
        }

        public static decimal Total(this BatchableObservableCollection<DrugClaimLineObservable> items)
        {
            return items.Sum(t => t.Item.Total());
        }

        public static decimal Total(this BatchableObservableCollection<DentalClaimLineObservable> items)
        {
            return items.Sum(t => t.Item.Total());
        }

        /// <summary>
        /// True only when all three banking fields are non-null and non-empty. A null
        /// BankingInformation gives false through the null-conditional reads.
        /// </summary>
        public static bool Available(this BankingInformation value)
        {
            return !string.IsNullOrEmpty(value?.AccountNumber)
                && !string.IsNullOrEmpty(value?.BankNumber)
                && !string.IsNullOrEmpty(value?.BankTransitNumber);
        }

        /// <summary>
        /// Maps a benefit's common name to an embedded SVG resource URI. The match is exact and
        /// case-sensitive. Unknown names and null fall to the error image.
        /// </summary>
        public static string GetImageForBenefitName(this string BenefitCommonName)
        {
            switch (BenefitCommonName)
            {
                case "HCSA":
                    return "resource://QuanoLin.Mobile.Images.Home.hcsa.svg";

                case "Dental":
                    return "resource://QuanoLin.Mobile.Images.Home.dental.svg";

                case "Dental Accident":
                    return "resource://QuanoLin.Mobile.Images.Home.dental_accident.svg";

                // Both names share the extended health care icon through case fall-through.
                case "Supplementary Health Care":
                case "Extended Health Care":
                    return "resource://QuanoLin.Mobile.Images.Home.ehc.svg";

                case "Drug":
                    return "resource://QuanoLin.Mobile.Images.Home.drug.svg";

                case "Legal":
                    return "resource://QuanoLin.Mobile.Images.Home.legal.svg";

                case "Wage Replacement":
                    return "resource://QuanoLin.Mobile.Images.Home.wage.svg";
                case "Travel Assistance":
                    return "resource://QuanoLin.Mobile.Images.Home.travel.svg";
                // Covers any benefit name not listed above, including null.
                default:
                    return "resource://QuanoLin.Mobile.Images.error.svg";
            }
        }

        /// <summary>
        /// Colour counterpart of GetImageForBenefitName. It lists the same names except "Travel
        /// Assistance", which therefore falls to the default like any unknown name.
        /// </summary>
        public static Color GetColorForItem(this string BenefitCommonName)
        {
            switch (BenefitCommonName)
            {
                case "HCSA":
                    return Color.FromHex("#FF42A5F5");
                case "Dental":
                    return Color.FromHex("#FFAB47BC");

                case "Dental Accident":
                    return Color.FromHex("#FFF44336");

                case "Supplementary Health Care":
                case "Extended Health Care":
                    return Color.FromHex("#FFFFCA28");

                case "Drug":
                    return Color.FromHex("#FF9CCC65");

                case "Legal":
                    return Color.FromHex("#FFFF7043");

                case "Wage Replacement":
                    return Color.FromHex("#FF38e8d8");

                // Unmatched names, "Travel Assistance" among them, get Color.Red.
                default:
                    return Color.Red;
            }
        }

        /// <summary>
        /// Dispense fee plus drug cost, less the COB amount when a COB field exists. For example, a
        /// fee of 10 and a cost of 40 with COB 15 gives 35. Nothing stops the result from going
        /// negative when COB exceeds the charges.
        /// </summary>
        public static decimal Total(this DrugClaimLine item)
        {
            var result = item.DrugInfo.DispenseFee + item.DrugInfo.DrugCost;
            if (item.COBField != null)
            {
                result -= item.COBField.COBAmount;
            }
            return result;
        }

        /// <summary>
        /// Amount paid less the COB amount when present. For example, 120 paid with COB 20 gives
        /// 100.
        /// </summary>
        public static decimal Total(this ExtendedHealthCareLine item)
        {
            var result = item.ExtendedHealthCareLineInfo.AmountPaid;
            if (item.COBField != null)
            {
                result -= item.COBField.COBAmount;
            }
            return result;
        }

        /// <summary>
        /// Laboratory fees plus procedure fees, less COB when present. TotalCharges is not part of
        /// this sum.
        /// </summary>
        public static decimal Total(this DentalClaimLine item)
        {
            var result = item.DentalInfo.LaboratoryFees + item.DentalInfo.ProcedureFees;
            if (item.COBField != null)
            {
                result -= item.COBField.COBAmount;
            }
            return result;
        }

        /// <summary>
        /// Looks up the display name of a service code within the currently selected service type's
        /// benefit category in shared app state. The code must be present there. Otherwise
        /// FirstOrDefault yields null and reading Name throws.
        /// </summary>
        public static string ExpenseTypeFromServiceCode(this string value)
        {
            return SingletonManager<ApplicationState>.Default.SubmitNewClaimState.SelectedServiceType.BenefitCategory.ServiceItems.FirstOrDefault(t => t.ServiceCode == value).Name;
        }

        /// <summary>
        /// Creates a new request model with fresh nested info, so later edits to the source line do
        /// not reach the submitted copy. Only amount paid, the referral flag and the service code
        /// are carried into the info. The service date is rewritten to the submission format, and
        /// an unparseable date throws before any model is returned.
        /// </summary>
        public static ExtendedHealthCareLine CloneForSubmission(this ExtendedHealthCareLine item)
        {
            var model = new ExtendedHealthCareLine
            {
                ClaimLineId = item.ClaimLineId,
                ExtendedHealthCareLineInfo = new ExtendedHealthCareLineInfo
                {
                    AmountPaid = item.ExtendedHealthCareLineInfo.AmountPaid,
                    ReferralOnFile = item.ExtendedHealthCareLineInfo.ReferralOnFile,
                    ServiceCode = item.ExtendedHealthCareLineInfo.ServiceCode
                },
                ServiceDate = item.ConvertDateForSubmission()
            };

            // COB is included only when the source line has one. The copy keeps only the amount
            // and always sets OriginalTo to "OC".
            if (item.COBField != null)
            {
                model.COBField = new COBField
                {
                    COBAmount = item.COBField.COBAmount,
                    OriginalTo = "OC"
                };
            }

            return model;
        }

        /// <summary>
        /// Drug counterpart of the EHC clone. It copies every listed DrugInfo field into a new
        /// DrugClaimLineInfo and converts the service date the same way.
        /// </summary>
        public static DrugClaimLine CloneForSubmission(this DrugClaimLine item)
        {
            var model = new DrugClaimLine
            {
                ClaimLineId = item.ClaimLineId,
                DrugInfo = new DrugClaimLineInfo
                {
                    DaysOfSupply = item.DrugInfo.DaysOfSupply,
                    DispenseFee = item.DrugInfo.DispenseFee,
                    DrugCost = item.DrugInfo.DrugCost,
                    DrugIdentificationNumber = item.DrugInfo.DrugIdentificationNumber,
                    DrugQuantity = item.DrugInfo.DrugQuantity,
                    DrugQuantityType = item.DrugInfo.DrugQuantityType,
                    RxNumber = item.DrugInfo.RxNumber
                },
                ServiceDate = item.ConvertDateForSubmission()
            };

            if (item.COBField != null)
            {
                model.COBField = new COBField
                {
                    COBAmount = item.COBField.COBAmount,
                    OriginalTo = "OC"
                };
            }

            return model;
        }

        /// <summary>
        /// Dental counterpart. Unlike Total, it carries TotalCharges over along with the fee
        /// fields.
        /// </summary>
        public static DentalClaimLine CloneForSubmission(this DentalClaimLine item)
        {
            var model = new DentalClaimLine
            {
                ClaimLineId = item.ClaimLineId,
                DentalInfo = new DentalClaimLineInfo
                {
                    LaboratoryFees = item.DentalInfo.LaboratoryFees,
                    ProcedureCode = item.DentalInfo.ProcedureCode,
                    ProcedureFees = item.DentalInfo.ProcedureFees,
                    ToothCode = item.DentalInfo.ToothCode,
                    ToothSurface = item.DentalInfo.ToothSurface,
                    TotalCharges = item.DentalInfo.TotalCharges
                },
                ServiceDate = item.ConvertDateForSubmission()
            };

            if (item.COBField != null)
            {
                model.COBField = new COBField
                {
                    COBAmount = item.COBField.COBAmount,
                    OriginalTo = "OC"
                };
            }

            return model;
        }

        /// <summary>
        /// Parses ServiceDate strictly in AppSettings.DefaultDateFormat, using the current
        /// localization culture, then re-emits it in submissionDateFormat. The parse must match the
        /// format exactly: DateTimeStyles.None allows no leading or trailing whitespace, and null
        /// or empty input fails.
        /// </summary>
        public static string ConvertDateForSubmission(this ExtendedHealthCareLine item)
        {
            DateTime date;
            if (!DateTime.TryParseExact(item.ServiceDate, AppSettings.DefaultDateFormat, LocalizationService.CurrentCultureInfo, DateTimeStyles.None, out date))
            {
                // Throws a plain Exception naming the bad value and the expected format. Callers
                // such as CloneForSubmission let it propagate.
                throw new Exception("Cannot parse date " + item.ServiceDate + " as it's not standard format of " + AppSettings.DefaultDateFormat);
            }
            return date.ToString(submissionDateFormat);
        }

        /// <summary>
        /// Same strict parse and re-format as the EHC overload, applied to a drug line's
        /// ServiceDate.
        /// </summary>
        public static string ConvertDateForSubmission(this DrugClaimLine item)
        {
            DateTime date;
            if (!DateTime.TryParseExact(item.ServiceDate, AppSettings.DefaultDateFormat, LocalizationService.CurrentCultureInfo, DateTimeStyles.None, out date))
            {
                throw new Exception("Cannot parse date " + item.ServiceDate + " as it's not standard format of " + AppSettings.DefaultDateFormat);
            }
            return date.ToString(submissionDateFormat);
        }

        /// <summary>
        /// Same strict parse and re-format, applied to a dental line's ServiceDate.
        /// </summary>
        public static string ConvertDateForSubmission(this DentalClaimLine item)
        {
            DateTime date;
            if (!DateTime.TryParseExact(item.ServiceDate, AppSettings.DefaultDateFormat, LocalizationService.CurrentCultureInfo, DateTimeStyles.None, out date))
            {
                throw new Exception("Cannot parse date " + item.ServiceDate + " as it's not standard format of " + AppSettings.DefaultDateFormat);
            }
            return date.ToString(submissionDateFormat);
        }

        public static ClaimDetailObservable ToObservable(this ClaimDetail item)
        {
            return new ClaimDetailObservable(item);
        }

        /// <summary>
        /// Wraps each history entry and copies the localized field captions from viewResources onto
        /// every wrapper, so each row binds its own label text. Input order is kept.
        /// </summary>
        public static BatchableObservableCollection<ClaimsHistoryObservable> ToObservable(this List<ClaimsHistory> items, ClaimsHistoryViewResources viewResources)
        {
            var result = new BatchableObservableCollection<ClaimsHistoryObservable>();
            result.AddRange(items.Select(t => new ClaimsHistoryObservable(t)
            {
                ClaimNumberText = viewResources.ClaimNumberText,
                ProcessedDateText = viewResources.ProcessedDateText,
                DateOfServiceText = viewResources.DateOfServiceText,
                StatusText = viewResources.StatusText,
                AmountPaidText = viewResources.AmountPaidText,
                BenefitText = viewResources.BenefitText
            }));
            return result;
        }

        /// <summary>
        /// Each prior-authorization wrapper gets its own new ImageSource for the email icon and for
        /// the placeholder drug logo, both loaded from embedded SVG resources.
        /// </summary>
        public static BatchableObservableCollection<PriorAuthObservable> ToObservable(this List<MemberPriorAuth> items)
        {
            var result = new BatchableObservableCollection<PriorAuthObservable>();
            result.AddRange(items.Select(t => new PriorAuthObservable(t)
            {
                EmailIcon = ImageSource.FromFile("resource://QuanoLin.Mobile.Images.email.svg"),
                PlaceHolderDrugLogo = ImageSource.FromFile("resource://QuanoLin.Mobile.Images.Home.drug.svg")
            }));
            return result;
        }

        /// <summary>
        /// Copies only the available and spent captions onto each HCSA summary wrapper.
        /// </summary>
        public static BatchableObservableCollection<HCSASummaryObservable> ToObservable(this List<HCSASummary> items, HCSAViewResources viewResources)
        {
            var result = new BatchableObservableCollection<HCSASummaryObservable>();
            result.AddRange(items.Select(t => new HCSASummaryObservable(t)
            {
                AvailableText = viewResources.AvailableText,
                SpentText = viewResources.SpentText
            }));
            return result;
        }

        public static BatchableObservableCollection<ResourceFileObservable> ToObservable(this List<MemberResourceFile> items)
        {
            var result = new BatchableObservableCollection<ResourceFileObservable>();
            result.AddRange(items.Select(t => new ResourceFileObservable(t)));
            return result;
        }

        /// <summary>
        /// Dollar maximums and unit maximums both become BenefitMaxObservable with the same
        /// captions. GetCommonField("toBeDetermined") is looked up again for every item.
        /// </summary>
        public static BatchableObservableCollection<BenefitMaxObservable> ToObservable(this List<BenefitDetailsDollarMaximum> items, DollarMaxViewResources viewResources)
        {
            var result = new BatchableObservableCollection<BenefitMaxObservable>();
            result.AddRange(items.Select(t => new BenefitMaxObservable(t)
            {
                PeriodText = viewResources.PeriodText,
                ToText = viewResources.ToText,
                AvailableText = viewResources.AvailableText,
                UsedText = viewResources.UsedText,
                TBDText = viewResources.GetCommonField("toBeDetermined")
            }));
            return result;
        }

        /// <summary>
        /// Same mapping as the dollar-maximum overload, taking captions from UnitMaxViewResources.
        /// </summary>
        public static BatchableObservableCollection<BenefitMaxObservable> ToObservable(this List<BenefitDetailsUnitMaximum> items, UnitMaxViewResources viewResources)
        {
            var result = new BatchableObservableCollection<BenefitMaxObservable>();
            result.AddRange(items.Select(t => new BenefitMaxObservable(t)
            {
                PeriodText = viewResources.PeriodText,
                ToText = viewResources.ToText,
                AvailableText = viewResources.AvailableText,
                UsedText = viewResources.UsedText,
                TBDText = viewResources.GetCommonField("toBeDetermined")
            }));
            return result;
        }

        public static BatchableObservableCollection<CardCoveredLifeObservable> ToObservable(this List<CardCoveredLife> items)
        {
            var result = new BatchableObservableCollection<CardCoveredLifeObservable>();
            result.AddRange(items.Select(t => new CardCoveredLifeObservable(t)));
            return result;
        }

        public static BatchableObservableCollection<CardBenefitCoverageObservable> ToObservable(this List<CardBenefitCoverage> items)
        {
            var result = new BatchableObservableCollection<CardBenefitCoverageObservable>();
            result.AddRange(items.Select(t => new CardBenefitCoverageObservable(t)));
            return result;
        }

        /// <summary>
        /// Passes the projected sequence to the collection constructor rather than calling
        /// AddRange. The result holds the same wrappers, each carrying the two expanded help texts.
        /// </summary>
        public static BatchableObservableCollection<BenefitCategoryObservable> ToObservable(this List<BenefitCategory> items, ServiceTypeSelectionViewResources viewResources)
        {
            return new BatchableObservableCollection<BenefitCategoryObservable>(items.Select(t => new BenefitCategoryObservable(t)
            {
                ExpandedHelpText = viewResources.ExpandedText,
                ExpandedHelpText2 = viewResources.ExpandedText2
            }));
        }

        public static BatchableObservableCollection<ClaimReceiptItemObservable> ToObservable(this List<ClaimReceiptItem> items)
        {
            return new BatchableObservableCollection<ClaimReceiptItemObservable>(items.Select(t => new ClaimReceiptItemObservable(t)));
        }

        public static BatchableObservableCollection<BenefitTypeObservable> ToObservable(this List<BenefitType> items)
        {
            return new BatchableObservableCollection<BenefitTypeObservable>(items.Select(t => new BenefitTypeObservable(t)));
        }

        /// <summary>
        /// Keeps only the summaries that have a coverage entry for the given dependent, so the
        /// result can be shorter than the input. For example, with DependentId 2 and three
        /// summaries of which only the first and third list DepId 2, two wrappers are returned.
        /// </summary>
        public static BatchableObservableCollection<MemberBenefitSummaryObservable> ToObservable(
            this List<QuanoLin.Data.Models.BenefitSummary> items, int DependentId, BenefitsViewResources viewResources)
        {
            var result = new BatchableObservableCollection<MemberBenefitSummaryObservable>();
            foreach (var t in items)
            {
                // List.Find returns null when no entry matches, and that summary is then skipped.
                // The list itself must not be null.
                var memberCoverage = t.MemberBenefitCoverage.Find(x => x.DepId == DependentId);
                if (memberCoverage != null)
                {
                    result.Add(new MemberBenefitSummaryObservable(t, DependentId)
                    {
                        CoverageLabel = viewResources.CoverageLabel,
                        StatusLabel = viewResources.StatusLabel,
                        EffectiveDateLabel = viewResources.EffectiveDateLabel,
                        ExpiryDateLabel = viewResources.ExpiryDateLabel,
                        NAText = viewResources.GetCommonField("notApplicable")
                    });
                }
            }
            return result;
        }

        /// <summary>
        /// Pairs the details with the summary wrapper the user came from. Both go to the wrapper's
        /// constructor.
        /// </summary>
        public static BenefitDetailsObservable ToObservable(this BenefitDetails item,
            MemberBenefitSummaryObservable summaryObs) =>
            new BenefitDetailsObservable(item, summaryObs);

        /// <summary>
        /// History rows always hide coverage. BenefitDeclined is set to the localized yes or no
        /// text depending on IsWaived.
        /// </summary>
        public static BatchableObservableCollection<BenefitHistoryObservable> ToObservable(
            this List<BenefitHistory> items, CoverageHistoryViewResources viewResources)
        {
            var result = new BatchableObservableCollection<BenefitHistoryObservable>();
            result.AddRange(items.Select(t => new BenefitHistoryObservable(t)
            {
                CoverageLabel = viewResources.CoverageLabel,
                StatusLabel = viewResources.StatusLabel,
                EffectiveDateLabel = viewResources.EffectiveDateLabel,
                ExpiryDateLabel = viewResources.ExpiryDateLabel,
                BenefitDeclinedLabel = viewResources.BenefitDeclinedLabel,
                BenefitDeclined = t.IsWaived ? viewResources.GetCommonField("yesButton") : viewResources.GetCommonField("noButton"),
                NAText = viewResources.GetCommonField("notApplicable"),
                HideCoverage = true
            }));
            return result;
        }

        /// <summary>
        /// Static captions are read once into locals before the projection. The two common fields
        /// are still looked up for every line.
        /// </summary>
        public static BatchableObservableCollection<ClaimLineObservable> ToObservable(this List<ClaimLine> items,
            ClaimDetailsViewResources viewResources)
        {
            var labelClaimLineText = viewResources.ServiceDescriptionText;
            var processDateText = viewResources.ProcessDateText;
            var serviceDateText = viewResources.ServiceDateText;
            var submittedAmountText = viewResources.SubmittedAmountText;
            var paidAmountText = viewResources.PaidAmountText;
            var payeeTypeText = viewResources.PayeeTypeText;
            var result = new BatchableObservableCollection<ClaimLineObservable>();
            result.AddRange(items.Select(t => new ClaimLineObservable(t)
            {
                ServiceDescriptionText = labelClaimLineText,
                ProcessDateText = processDateText,
                ServiceDateText = serviceDateText,
                SubmittedAmountText = submittedAmountText,
                PaidAmountText = paidAmountText,
                PayeeTypeText = payeeTypeText,
                NAText = viewResources.GetCommonField("notApplicable"),
                ClaimTypeText = viewResources.GetCommonField("claimItem_ClaimType")
            }));
            return result;
        }

        /// <summary>
        /// Each claim-line wrapper receives the whole resource object rather than individual
        /// captions.
        /// </summary>
        public static BatchableObservableCollection<ClaimLinesObservable> ToObservable(this List<ClaimLines> items, ClaimConfirmationClaimLinesViewResources sr)
        {
            return new BatchableObservableCollection<ClaimLinesObservable>(items.Select(t => new ClaimLinesObservable(t, sr)));
        }

        /// <summary>
        /// HasCob.Value is read from shared submit-claim state at projection time, and each wrapper
        /// gets that value and both callbacks. A later change to HasCob does not reach wrappers
        /// already built here.
        /// </summary>
        public static BatchableObservableCollection<ClaimObservable> ToObservable(this List<Claim> items, HcsaViewResources sr, Action<ClaimObservable> onCobValidationComplete, Action<ClaimObservable> editTapped)
        {
            return new BatchableObservableCollection<ClaimObservable>(items.Select(t => new ClaimObservable(t, sr, SingletonManager<ApplicationState>.Default.SubmitNewClaimState.HasCob.Value, onCobValidationComplete, editTapped)));
        }

        /// <summary>
        /// Resolves the dependent id for a claim's patient. It first searches the member's
        /// dependents by PatientId. If none matches, it falls back to InsuredDependentId when the
        /// patient is the member. Otherwise it returns null.
        /// </summary>
        public static string GetDependentId(this Claim claim)
        {
            var dependent = SingletonManager<ApplicationState>.Default.MemberSummary.Dependents.FirstOrDefault(t => t.PatientId == claim.PatientId);
            var result = dependent?.DepId.ToString();

            // The fallback covers the member claiming for themselves. The member is not in
            // Dependents, so the first lookup yields null for them.
            if (string.IsNullOrEmpty(result) && claim.PatientId == SingletonManager<ApplicationState>.Default.MemberSummary.PatientId)
            {
                result = SingletonManager<ApplicationState>.Default.MemberSummary.InsuredDependentId.ToString();
            }
            return result;
        }

        /// <summary>
        /// Exact, case-sensitive comparison on the English name, so the result is the same in
        /// either UI language. A null NameEnglish throws.
        /// </summary>
        public static bool IsDental(this BenefitType item)
        {
            return item.NameEnglish.Equals("Dental");
        }
        public static bool IsDrug(this BenefitType item)
        {
            return item.NameEnglish.Equals("Drug");
        }
        public static bool IsExtendedHealthCare(this BenefitType item)
        {
            return item.NameEnglish.Equals("Extended Health Care");
        }
        /// <summary>
        /// Same English-name test, applied to a benefit category rather than a benefit type.
        /// </summary>
        public static bool IsOtherExtendedHealth(this BenefitCategory item)
        {
            return item.NameEnglish.Equals("Other Extended Health");
        }

        /// <summary>
        /// Fills the year into the composite format from PensionViewResources. For example, a
        /// template "Statement {0}" with Year 2020 gives "Statement 2020".
        /// </summary>
        public static BatchableObservableCollection<AnnualStatementObservable> ToObservable(this List<AnnualStatement> items, PensionViewResources viewResources)
        {
            var result = new BatchableObservableCollection<AnnualStatementObservable>();
            result.AddRange(items.Select(t => new AnnualStatementObservable(t)
            {
                PensionStatementText = string.Format(viewResources.PensionStatementText, t.Year)
            }));
            return result;
        }

        /// <summary>
        /// Same projection as the pension overload, but the template comes from the
        /// "pensionStatementItemText" entry of the resources home page.
        /// </summary>
        public static BatchableObservableCollection<AnnualStatementObservable> ToObservable(this List<AnnualStatement> items, ResourcesHomeViewResources viewResources)
        {
            var result = new BatchableObservableCollection<AnnualStatementObservable>();
            result.AddRange(items.Select(t => new AnnualStatementObservable(t)
            {
                PensionStatementText = string.Format(viewResources.GetNonPropertyField("pensionStatementItemText"), t.Year)
            }));
            return result;
        }

        /// <summary>
        /// Copies the relationship, birthdate and split captions onto each beneficiary wrapper.
        /// </summary>
        public static BatchableObservableCollection<BeneficiaryObservable> ToObservable(this List<Beneficiary> items, PensionViewResources viewResources)
        {
            var result = new BatchableObservableCollection<BeneficiaryObservable>();
            result.AddRange(items.Select(t => new BeneficiaryObservable(t)
            {
                RelationshipText = viewResources.RelationShipText,
                BirthdateText = viewResources.BirthdateText,
                SplitText = viewResources.SplitText
            }));
            return result;
        }

        /// <summary>
        /// Captions are read once and shared by all dependent wrappers, which keep input order.
        /// </summary>
        public static BatchableObservableCollection<DependentObservable> ToObservable(
            this List<Dependent> items, DependentsViewResources viewResources)
        {
            var relationshipText = viewResources.RelationshipText;
            var bdayText = viewResources.BirthDateText;

            var result = new BatchableObservableCollection<DependentObservable>();
            result.AddRange(items.Select(t => new DependentObservable(t)
            {
                RelationshipText = relationshipText,
                BirthdateText = bdayText
            }));
            return result;
        }

        /// <summary>
        /// Builds the claimant choices. The dependents are added first, then the primary member is
        /// inserted at index 0, so the primary always appears first.
        /// </summary>
        public static BatchableObservableCollection<DependentObservable> ToObservable(
            this List<Dependent> items, Dependent primary, ClaimantSelectionViewResources viewResources)
        {
            var relationshipText = viewResources.RelationshipText;
            var bdayText = viewResources.BirthDateText;

            var result = new BatchableObservableCollection<DependentObservable>();
            result.AddRange(items.Select(t => new DependentObservable(t)
            {
                RelationshipText = relationshipText,
                BirthdateText = bdayText
            }));

            // Inserted after AddRange, so the dependents' relative order is unchanged and they
            // shift down by one.
            result.Insert(0, new DependentObservable(primary)
            {
                RelationshipText = relationshipText,
                BirthdateText = bdayText
            });
            return result;
        }

        /// <summary>
        /// Takes the generic core ViewResources type, so this works from any page. Six captions are
        /// fetched once, and the claim-type caption is fetched per item.
        /// </summary>
        public static BatchableObservableCollection<ClaimItemObservable> ToObservable(this List<ClaimItem> claimItems, SymeFen.Mobile.Core.ViewResources viewResources)
        {
            var claimNumberText = viewResources.GetCommonField("claimItem_ClaimNumber");
            var benefitTypeText = viewResources.GetCommonField("claimItem_BenefitType");
            var processedDateText = viewResources.GetCommonField("claimItem_ProcessedDate");
            var submittedDateText = viewResources.GetCommonField("claimItem_SubmittedDate");
            var submittedAmountText = viewResources.GetCommonField("claimItem_SubmittedAmount");
            var paidAmountText = viewResources.GetCommonField("claimItem_PaidAmount");
            var result = new BatchableObservableCollection<ClaimItemObservable>();
            result.AddRange(claimItems.Select(t => new ClaimItemObservable(t)
            {
                ClaimNumberText = claimNumberText,
                BenefitTypeText = benefitTypeText,
                ProcessedDateText = processedDateText,
                SubmittedDateText = submittedDateText,
                SubmittedAmountText = submittedAmountText,
                PaidAmountText = paidAmountText,
                ClaimTypeText = viewResources.GetCommonField("claimItem_ClaimType")
            }));
            return result;
        }

        /// <summary>
        /// Use-it-or-lose-it funds come from the current period when it exists, or else from the
        /// past period, which must then be non-null. Any other risk method gives zero.
        /// </summary>
        public static decimal BenefitPeriodFundsForUseItOrLoseIt(this HealthCareSpendingAccountTopupClaims claim)
        {
            return (claim.IsUseItOrLoseIt()) ? (claim.CurrentYearPeriod?.BenefitPeriodFunds ?? claim.PastYearPeriod.BenefitPeriodFunds) : decimal.Zero;
        }

        /// <summary>
        /// For either carry-forward method, adds whichever of the current and past period funds are
        /// present. For example, current 300 and past 120 give 420. Any other method, or no
        /// periods, gives zero.
        /// </summary>
        public static decimal BenefitPeriodTotalFundsCarryForward(this HealthCareSpendingAccountTopupClaims claim)
        {
            var result = default(decimal);
            if (claim.IsCarryForwardBalance() || claim.IsCarryForwardExpense())
            {
                if (claim.CurrentYearPeriod != null)
                {
                    result += claim.CurrentYearPeriod.BenefitPeriodFunds;
                }
                if (claim.PastYearPeriod != null)
                {
                    result += claim.PastYearPeriod.BenefitPeriodFunds;
                }
            }
            return result;
        }

        /// <summary>
        /// The three risk-method checks compare HCSARiskMethod exactly with "USEORLOST", "CFBLNCE"
        /// and "CFEXP". A null HCSARiskMethod throws.
        /// </summary>
        public static bool IsUseItOrLoseIt(this HealthCareSpendingAccountTopupClaims claim)
        {
            return claim.HCSARiskMethod.Equals("USEORLOST");
        }

        public static bool IsCarryForwardBalance(this HealthCareSpendingAccountTopupClaims claim)
        {
            return claim.HCSARiskMethod.Equals("CFBLNCE");
        }

        public static bool IsCarryForwardExpense(this HealthCareSpendingAccountTopupClaims claim)
        {
            return claim.HCSARiskMethod.Equals("CFEXP");
        }

        /// <summary>
        /// Sum of unpaid amounts before any COB adjustment. An empty list gives 0.
        /// </summary>
        public static decimal Total(this List<ClaimObservable> items)
        {
            return items.Sum(t => t.Item.UnpaidAmount);
        }

        /// <summary>
        /// Adds up COB amounts only while the shared HasCob flag is set, and gives zero otherwise.
        /// Entries whose CobAmount does not convert count as zero through the fallback argument.
        /// </summary>
        public static decimal TotalCob(this List<ClaimObservable> items)
        {
            return (SingletonManager<ApplicationState>.Default.SubmitNewClaimState.HasCob.Value) ? items.Sum(t => t.CobAmount.ToDecimal(decimal.Zero)) : decimal.Zero;
        }

        /// <summary>
        /// Net amount to claim. For example, unpaid 100 and 50 with COB 30 and a blank entry gives
        /// 150 − 30 = 120.
        /// </summary>
        public static decimal TotalWithCobAdjustment(this List<ClaimObservable> items)
        {
            return items.Total() - items.TotalCob();
        }

        /// <summary>
        /// Builds one request model per claim. The claim type comes from parsing the English type
        /// name with its spaces removed, case-sensitively, into ClaimTypeOp; Enum.Parse throws if
        /// no member matches. The COB amount uses -1 as the ToDecimal fallback, not the zero used
        /// by TotalCob.
        /// </summary>
        public static List<SubmitHealthCareSpendingAccountClaim> ConvertForSubmission(this List<ClaimObservable> items)
        {
            return items.Select(t => new SubmitHealthCareSpendingAccountClaim
            {
                ClaimId = t.Item.ClaimId,
                ClaimLineId = t.Item.ClaimLineId,
                ClaimType = (ClaimTypeOp)Enum.Parse(typeof(ClaimTypeOp), t.Item.ClaimTypeEnglishName.Replace(" ", "")),
                CoordinationOfBenefitsAmount = t.CobAmount.ToDecimal(-1m),
                UnpaidAmount = t.Item.UnpaidAmount
            }).ToList();
        }
    }
}
