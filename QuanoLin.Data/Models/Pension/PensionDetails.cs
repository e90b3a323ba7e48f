/*
 * Gathers one member's pension view: accrued pension, earliest retirement dates, activity periods,
 * annual statements, beneficiaries, total contribution and a calculator link. Activity and both
 * lists start non-null and empty. Member and TotalContribution start null, so code reading them
 * must allow for null until they are set.
 */
using System;
using System.Collections.Generic;

namespace QuanoLin.Data.Models.Pension
{
    public class PensionDetails
    {
        public Member Member { get; set; }

        public double AccruedPension { get; set; }

        public DateTime EarliestRetirementDate { get; set; }

        public DateTime EarliestUnreducedRetirementDate { get; set; }

        public Activity Activity { get; set; } = new Activity();

        public List<AnnualStatement> AnnualStatements { get; set; } = new List<AnnualStatement>();

        public List<Beneficiary> Beneficiaries { get; set; } = new List<Beneficiary>();

        public Contribution TotalContribution { get; set; }

        public string CalculatorUrl { get; set; }
    }
}
