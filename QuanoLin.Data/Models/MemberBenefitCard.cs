/*
 * Carries a member benefit card's data: plan and certificate numbers, a help line, travel text,
 * carrier identifiers, coverage per benefit type and the covered people. Coverage pairs and
 * covered lives are separate lists, so nothing here links a person to a particular coverage line.
 */
using System.Collections.Generic;

namespace QuanoLin.Data.Models
{
    public class CardBenefitCoverage
    {
        public string BenefitType { get; set; }
        public string BenefitCoverage { get; set; }
    }
    public class CardCoveredLife
    {
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Relationship { get; set; }
        public string PatientId { get; set; }
    }

    public class Carrier
    {
        public string BIN { get; set; }
        public string CarrierNR { get; set; }
    }

    public class MemberBenefitCard
    {
        public List<CardBenefitCoverage> CardBenefitCoverage { get; set; }
        public List<CardCoveredLife> CardCoveredLives { get; set; }
        public Carrier Carrier { get; set; }
        public string CertificateNumber { get; set; }
        public string HelpLineNumber { get; set; }
        public string PolicyName { get; set; }
        public string PolicyNumber { get; set; }
        public string TravelDescription { get; set; }
    }
}
