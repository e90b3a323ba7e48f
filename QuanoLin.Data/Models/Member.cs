/*
 * Describes a plan member. MemberSummary carries personal and coverage data along with a nested
 * Address, a Dependent list, MemberResources and BankingInformation, plus a set of availability
 * flags. MemberResources is a set of independent booleans, one per document kind. Banking numbers
 * are strings, which keeps any leading zeros.
 */
using System;
using System.Collections.Generic;

namespace QuanoLin.Data.Models
{
    public class BankingInformation
    {
        public string AccountNumber { get; set; }
        public string BankNumber { get; set; }
        public string BankTransitNumber { get; set; }
        public string Currency { get; set; }
    }

    public class MemberResources
    {
        public bool BenefitStatement { get; set; }
        public bool Booklet { get; set; }
        public bool DentalClaimForm { get; set; }
        public bool DrugClaimForm { get; set; }
        public bool ExtendedHealthCareClaimForm { get; set; }
        public bool Other { get; set; }
        public bool Travel { get; set; }
        public bool GenericDocuments { get; set; }
        public bool PriorAuthorization { get; set; }
        public bool SpecialEvaluation { get; set; }
        public bool PensionBooklet { get; set; }
    }

    public class MemberSummary
    {
        public string Id { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public DateTime BirthDate { get; set; }
        public Address Address { get; set; }
        public string Phones { get; set; }
        public string OfficePhone { get; set; }
        public string Email { get; set; }
        public string CertificateNumber { get; set; }
        public string Status { get; set; }
        public DateTime HiredDate { get; set; }
        public DateTime CoverageEffectiveDate { get; set; }
        public DateTime CoverageExpiryDate { get; set; }
        public string PreferedLanguage { get; set; }
        /// <summary>
        /// These booleans are independent. Nothing here ties IsHCSAAvailable to
        /// HealthCareSpendingAccountBalance, or IsResourceAvailable to the MemberResources flags.
        /// </summary>
        public bool IsHCSAAvailable { get; set; }
        public bool IsResourceAvailable { get; set; }
        public bool IsWebSubmitAccess { get; set; }
        public string PatientId { get; set; }
        public List<Dependent> Dependents { get; set; }
        public MemberResources MemberResources { get; set; }
        /// <summary>
        /// The spending account balance is text here, unlike the decimal amounts in HCSASummary, so
        /// it must be parsed before any arithmetic.
        /// </summary>
        public string HealthCareSpendingAccountBalance { get; set; }
        public BankingInformation BankingInformation { get; set; }
        public string Relationship { get; set; }
        /// <summary>
        /// An int dependent id sits alongside the string Id and PatientId, so the three identifiers
        /// have different types and cannot be compared directly.
        /// </summary>
        public int InsuredDependentId { get; set; }
        public bool IsPensionAvailable { get; set; }
        public string PolicyNumber { get; set; }
        public string PolicyName { get; set; }
        public bool IsBenefitsAvailable { get; set; }
        public bool HasPriorAuthorization { get; set; }
        public bool HasSpecialEvaluation { get; set; }
    }
}
