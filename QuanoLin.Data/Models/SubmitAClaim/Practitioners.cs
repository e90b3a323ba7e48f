/*
 * Data holder for one practitioner record: clinic id and name, the practitioner's name and
 * registration number, contact address and phone, and the practitioner and provider codes with
 * their assignment authorisation values. Province is kept as a plain string here.
 */
namespace QuanoLin.Data.Models.SubmitAClaim
{
    public class Practitioners
    {
        public int ClinicId { get; set; }
        public string ClinicName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string RegistrationNumber { get; set; }
        public string Address { get; set; }
        public string City { get; set; }
        public string Province { get; set; }
        public string PostalCode { get; set; }
        public string Phone { get; set; }
        public string PractitionerCode { get; set; }
        public string ProviderCode { get; set; }
        public string PractitionerAssignmentAuth { get; set; }
        public string ProviderAssignmentAuth { get; set; }
    }
}
