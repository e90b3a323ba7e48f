/*
 * Defines the data shapes for benefit coverage, coverage limits and paid amounts. BenefitTypes
 * wraps a list of BenefitType, and each BenefitType holds categories with their ServiceItems.
 * BenefitSummary nests per-member coverage, which in turn nests a coverage history list.
 * BenefitDetails gathers five lists of limit entries, and the dollar and unit maximum entries each
 * carry an AccumClaim parameter record. BenefitPaidSummary defaults to the current calendar year
 * and an empty item list.
 */
using System;
using System.Collections.Generic;
using QuanoLin.Data.Models.SubmitAClaim;
using Newtonsoft.Json;

namespace QuanoLin.Data.Models
{
    public class BenefitCategory
    {
        public string Name { get; set; }
        public string NameEnglish { get; set; }
        public string CategoryCode { get; set; }
        public List<ExpenseServiceItem> ServiceItems { get; set; }
    }

    public class BenefitDetails
    {
        public string BenefitDescription { get; set; }
        public string PatientName { get; set; }

        #region Collection Properties
        public List<BenefitDetailsCoInsurance> CoInsuranceList { get; set; }
        public List<BenefitDetailsDollarMaximum> DollarMaximumList { get; set; }
        public List<BenefitDetailsUnitMaximum> UnitMaximumList { get; set; }
        public List<BenefitDetailsDeductible> DeductibleItems { get; set; }
        public List<BenefitDetailsCoPay> CoPayItems { get; set; }
        #endregion
    }

    public class BenefitDetailsCoInsurance
    {
        public string Description { get; set; }
    }

    public class BenefitDetailsCoPay
    {
        public string Description { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
    }

    public class BenefitDetailsDeductible
    {
        public string Description { get; set; }
        public decimal FamilyAccumilatedAmount { get; set; }
        public decimal FamilyBalanceAmount { get; set; }
        public decimal FamilyDeductableAmount { get; set; }
        public DateTime FromDate { get; set; }
        public decimal IndividualAccumilatedAmount { get; set; }
        public decimal IndividualBalanceAmount { get; set; }
        public decimal IndividualDeductableAmount { get; set; }
        public DateTime ToDate { get; set; }
    }

    public class BenefitDetailsDollarMaximum
    {
        public string CategoryDescription { get; set; }
        public DateTime StartPeriodDate { get; set; }
        public DateTime EndPeriodDate { get; set; }
        public decimal MaximumAmount { get; set; }
        public decimal SpentAmount { get; set; }
        /// <summary>
        /// All three amounts are independent settable values. Nothing here derives AvailableAmount
        /// from MaximumAmount and SpentAmount, so whoever fills the object must keep them
        /// consistent.
        /// </summary>
        public decimal AvailableAmount { get; set; }
        public AccumClaim AccumClaimParameters { get; set; }
    }

    /// <summary>
    /// Mirrors BenefitDetailsDollarMaximum field for field but is a distinct type, so an instance
    /// of one cannot be used where the other is expected.
    /// </summary>
    public class BenefitDetailsUnitMaximum
    {
        public string CategoryDescription { get; set; }
        public DateTime StartPeriodDate { get; set; }
        public DateTime EndPeriodDate { get; set; }
        public decimal MaximumAmount { get; set; }
        public decimal SpentAmount { get; set; }
        public decimal AvailableAmount { get; set; }
        public AccumClaim AccumClaimParameters { get; set; }
    }

    public class BenefitHistory
    {
        public string Status { get; set; }
        public string BenefitCoverage { get; set; }
        public DateTime BenefitEffectiveDate { get; set; }
        public DateTime BenefitExpiryDate { get; set; }
        public bool IsWaived { get; set; }
    }

    public class BenefitPaidItem
    {
        public string BenefitName { get; set; }
        public string BenefitCommonName { get; set; }
        public double TotalPaidAmount { get; set; }
    }

    public class BenefitPaidSummary
    {
        /// <summary>
        /// TotalPaid is not computed from Items. Nothing here keeps it equal to the sum of the
        /// items' TotalPaidAmount values.
        /// </summary>
        public double TotalPaid { get; set; }
        /// <summary>
        /// Reads DateTime.Now when the object is built and takes 00:00 on 1 January of that year.
        /// The DateTime has Unspecified kind, so DateTimeOffset applies the local time zone's
        /// offset for that date.
        /// </summary>
        public DateTimeOffset PeriodStartDate { get; set; } = new DateTimeOffset(new DateTime(DateTime.Now.Year, 1, 1));
        /// <summary>
        /// Defaults to 00:00 on 31 December of the current year with the local offset, so any later
        /// time on that day falls after this value.
        /// </summary>
        public DateTimeOffset PeriodEndDate { get; set; } = new DateTimeOffset(new DateTime(DateTime.Now.Year, 12, 31));
        /// <summary>
        /// Starts as an empty list, so a fresh summary can be enumerated or added to without a null
        /// check.
        /// </summary>
        public List<BenefitPaidItem> Items { get; set; } = new List<BenefitPaidItem>();
    }

    public class BenefitSummary
    {
        public int Id { get; set; }
        public string BenefitType { get; set; }
        /// <summary>
        /// Holds the structured type alongside the BenefitType string. The two are set separately,
        /// and nothing here keeps them in step.
        /// </summary>
        public BenefitType BenefitTypeObj { get; set; }
        public string BenefitCoverage { get; set; }
        public bool IsStandaloneHealthCareSpendingAccount { get; set; }
        public List<MemberBenefitCoverage> MemberBenefitCoverage { get; set; }
    }

    public class BenefitType
    {
        public string Name { get; set; }
        public string NameEnglish { get; set; }
        public List<BenefitCategory> ExtendedHealthCareTypes { get; set; }
    }

    public class BenefitTypes
    {
        /// <summary>
        /// Maps the JSON field benefitTypes onto Items, so a payload shaped {"benefitTypes": [...]}
        /// deserializes into this list.
        /// </summary>
        [JsonProperty(PropertyName = "benefitTypes")]
        public List<BenefitType> Items { get; set; }
    }

    public class MemberBenefitCoverage
    {
        public string MemberName { get; set; }
        public int DepId { get; set; }
        public string Status { get; set; }
        public DateTime BenefitEffectiveDate { get; set; }
        public DateTime BenefitExpiryDate { get; set; }
        public bool IsHistoryAvailable { get; set; }
        public bool IsWaived { get; set; }
        public List<BenefitHistory> BenefitHistory { get; set; }
        public bool HasAccumRules { get; set; }
    }
}
