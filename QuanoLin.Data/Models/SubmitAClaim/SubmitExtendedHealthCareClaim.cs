/*
 * Health-care submission that adds a registration number, two clinic-information objects (regular
 * and other) and health-care lines to the base fields. The line list starts empty, while both
 * clinic objects start null.
 */
using System.Collections.Generic;

namespace QuanoLin.Data.Models.SubmitAClaim
{
    public class SubmitExtendedHealthCareClaim : SubmitAClaimRequestBase
    {
        public string RegistrationNumber { get; set; }
        public ClinicInformationExtendedHealthCare ClinicInformationExtendedHealthCare { get; set; }
        public ClinicInformationOtherExtendedHealthCare ClinicInformationOtherExtendedHealthCare { get; set; }
        public List<ExtendedHealthCareLine> ExtendedHealthCareLines { get; set; } = new List<ExtendedHealthCareLine>();
    }
}
