/*
 * Holds the fields common to dental, drug and health-care submissions, which inherit from it:
 * shared options, contact details, certificate and patient ids, school, clinic type and flag, and
 * the total amount.
 */
using System.Collections.Generic;

namespace QuanoLin.Data.Models.SubmitAClaim
{
    public class SubmitAClaimRequestBase
    {
        public ClaimCommonInfo ClaimCommonInfo { get; set; }
        public ContactInformation ContactInformation { get; set; }
        public string CertificateNumber { get; set; }
        public string PatientId { get; set; }
        public string SchoolName { get; set; }
        public decimal TotalAmount { get; set; }
        public string ClinicType { get; set; }
        public bool IsNewClinic { get; set; }
        /// <summary>
        /// Starts empty, so notes can be added without a null check.
        /// </summary>
        public List<ActivityNote> ActivityNotes { get; set; } = new List<ActivityNote>();
    }
}
