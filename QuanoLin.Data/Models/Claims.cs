/*
 * Defines the claim models: summary rows for a paged list, a full detail with per-line data,
 * payment and explanation entries, and the options used to filter the list. Claims carries one
 * page of ClaimItem rows with page and date-range values that start at -1. ClaimsFilterCriteria
 * holds three filter lists, which SortByIds orders by id. Both a list row and a detail attach
 * receipts as ClaimReceiptItem lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using QuanoLin.Data.Models.SubmitAClaim;

namespace QuanoLin.Data.Models
{

    public class AssociatedClaims
    {
        public string BenefitName { get; set; }
        public int ClaimId { get; set; }
        public string ClaimStatus { get; set; }
        public string PatientName { get; set; }
        public DateTime ProcessedDate { get; set; }
        public DateTime ServiceDate { get; set; }
        public decimal AmountSubmitted { get; set; }
        /// <summary>
        /// AmountPaid is a string while AmountSubmitted is a decimal, so the paid value must be
        /// parsed before it can be summed or compared numerically.
        /// </summary>
        public string AmountPaid { get; set; }
        public string ServiceDescription { get; set; }
        public string ClaimCode { get; set; }
        public int ClaimLineId { get; set; }
    }

    public class ClaimItem
    {
        public int ClaimId { get; set; }
        public string ClaimCode { get; set; }
        public string BenefitName { get; set; }
        public string ClaimType { get; set; }
        public string ClaimStatus { get; set; }
        /// <summary>
        /// Typed status next to the ClaimStatus string. Each is set on its own, and nothing here
        /// keeps them matching.
        /// </summary>
        public Data.Models.ClaimStatus ClaimStatusEnum { get; set; }
        public string PatientName { get; set; }
        /// <summary>
        /// ServiceDate and DependentId are arrays here, unlike the single values on ClaimLine, so
        /// one row can hold several dates and dependent ids. Nothing here ties the two arrays'
        /// positions together.
        /// </summary>
        public DateTime[] ServiceDate { get; set; }
        public string ClaimStatusDate { get; set; }
        public DateTime SubmittedDate { get; set; }
        public decimal SubmittedAmmount { get; set; }
        public string PaidAmount { get; set; }
        public decimal EligibleAmmount { get; set; }
        public int[] DependentId { get; set; }
        public string EoBFileName { get; set; }
        public bool ExplanationOfBenefitsFileExists { get; set; }
        public bool HasLines { get; set; }
        public BenefitType BenefitType { get; set; }

        /// <summary>
        /// Starts empty rather than null, so receipts can be added straight away.
        /// </summary>
        public List<ClaimReceiptItem> Receipts { get; set; } = new List<ClaimReceiptItem>();

        public string EobUrl { get; set; }
    }

    public class ClaimLine
    {
        public int CertificateId { get; set; }
        public string BenefitName { get; set; }
        public string ClaimCode { get; set; }
        public string ClaimType { get; set; }
        public string RelationshipCategory { get; set; }
        public int ClaimId { get; set; }
        public int ClaimLineId { get; set; }
        public DateTime ProcessedDate { get; set; }
        public string ClaimLineStatus { get; set; }
        public decimal HealthCareSpendingAccountPaymentAmmount { get; set; }
        public int DependentId { get; set; }
        public string PatientId { get; set; }
        public string PatientName { get; set; }
        public string PayeeType { get; set; }
        public string ServiceCodeDescription { get; set; }
        public string ServiceCode { get; set; }
        public DateTime ServiceDate { get; set; }
        public decimal SubmitedAmmount { get; set; }
        public string TotalPayAmmount { get; set; }
        public List<PaymentInfo> PaymentInfo { get; set; }
        public List<ExplanationOfBenefits> ExplanationOfBenefits { get; set; }
        public string EoBFileName { get; set; }
        public bool explanationOfBenefitsFileExists { get; set; }
        public ClaimStatus Status { get; set; }

        public BenefitType BenefitType { get; set; }

        public string EobUrl { get; set; }
    }

    public class ClaimDetail
    {
        public int ClaimId { get; set; }

        /// <summary>
        /// Both lists start empty, so a detail built without lines or receipts enumerates as empty
        /// instead of throwing.
        /// </summary>
        public List<ClaimLine> ClaimLines { get; set; } = new List<ClaimLine>();

        public List<ClaimReceiptItem> Receipts { get; set; } = new List<ClaimReceiptItem>();

    }

    public class Claims
    {
        public List<ClaimItem> ClaimsList { get; set; }
        public int TotalPages { get; set; }
        public int TotalClaims { get; set; }
        /// <summary>
        /// Defaults of -1 mark CurrentPage, StartDate and EndDate as not set, and code reading them
        /// must treat -1 apart from 0. The dates are long numbers, not DateTime values.
        /// </summary>
        public int CurrentPage { get; set; } = -1;
        public long StartDate { get; set; } = -1;
        public long EndDate { get; set; } = -1;

    }

    public class ClaimsFilter
    {
        public string Label { get; set; }
        public int Id { get; set; }
    }

    public class ClaimsFilterCriteria
    {
        public List<ClaimsFilter> Benefits { get; set; } = new List<ClaimsFilter>();

        public List<ClaimsFilter> Statuses { get; set; } = new List<ClaimsFilter>();

        public List<ClaimsFilter> Patient { get; set; } = new List<ClaimsFilter>();

        /// <summary>
        /// Replaces each list with a new list sorted ascending by Id, then returns the same
        /// instance so the call can be chained. OrderBy is stable, so filters with equal ids keep
        /// their relative order; for example, ids 3, 1, 3 become 1, 3, 3 with the two 3s in their
        /// first order. A list set to null makes OrderBy throw ArgumentNullException.
        /// </summary>
        public ClaimsFilterCriteria SortByIds()
        {
            Benefits = Benefits.OrderBy(t => t.Id).ToList();
            Statuses = Statuses.OrderBy(t => t.Id).ToList();
            Patient = Patient.OrderBy(t => t.Id).ToList();

            return this;
        }
    }

    public class ExplanationOfBenefits
    {
        public string ExplanationOfBenefitsCode { get; set; }
        public string ExplanationOfBenefitsMessage { get; set; }
        public int Sequence { get; set; }
    }

    public class PaymentInfo
    {
        public bool FileExists { get; set; }
        public string FileName { get; set; }
        public decimal PayableAmmount { get; set; }
        public decimal PaymentAmmount { get; set; }
        public DateTime PaymentDate { get; set; }
        public string PaymentReferenceNumber { get; set; }
    }
}
