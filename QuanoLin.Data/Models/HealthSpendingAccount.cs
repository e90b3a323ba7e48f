/*
 * Models a spending account summary for one benefit period. HCSASummary holds the period's amounts
 * and three history lists: transactions with debit, credit and running balance, allocations with
 * effective and creation dates, and paid claims. Every amount is a decimal. Nothing here derives
 * the balances or totals from the histories, so each value is only what was assigned.
 */
using System;
using System.Collections.Generic;

namespace QuanoLin.Data.Models
{
    public class AllocationHistory
    {
        public DateTime EffectiveDate { get; set; }
        public DateTime CreationDate { get; set; }
        public decimal AllocationAmount { get; set; }
    }
    public class ClaimsHistory
    {
        public int ClaimId { get; set; }
        public string ClaimNumber { get; set; }
        public DateTime ProcessedDate { get; set; }
        /// <summary>
        /// Holds both a single service date and an array of them. Each is set on its own, and
        /// nothing here ensures the single date appears in the array.
        /// </summary>
        public DateTime DateOfService { get; set; }
        public DateTime[] DatesOfService { get; set; }
        public string Status { get; set; }
        public decimal AmountPaid { get; set; }
        public string Benefit { get; set; }
        public BenefitType BenefitType { get; set; }
    }
    public class HCSASummary
    {
        public int BenefitPeriodId { get; set; }
        public string BenefitPeriod { get; set; }
        public decimal AllocationAmount { get; set; }
        public decimal AvailableFunds { get; set; }
        public decimal AccuredCredits { get; set; }
        public decimal CurrentBalance { get; set; }
        public decimal PeriodBalance { get; set; }
        public decimal CarriedForwardPriorPeriod { get; set; }
        public decimal TotalClaimsPaidAmount { get; set; }
        public List<TransactionHistory> TransactionHistory { get; set; }
        public List<AllocationHistory> AllocationHistory { get; set; }
        public List<ClaimsHistory> ClaimsHistory { get; set; }
    }
    public class TransactionHistory
    {
        public string Transaction { get; set; }
        public DateTime TransactionDate { get; set; }
        public string ClaimNumber { get; set; }
        public decimal TransDebit { get; set; }
        public decimal TransCredit { get; set; }
        public decimal Balance { get; set; }
    }
}
