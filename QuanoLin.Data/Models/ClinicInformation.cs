/*
 * Groups clinic details into four slots named dental, drug, extended health care and other. Each
 * slot is a subclass of ClinicInformationBase, which supplies the id, registration, address,
 * phone, postal code and province fields. The dental and extended health care variants add
 * practitioner and provider codes, authorization strings and a first and last name. The drug
 * variant adds provider fields and a clinic name, and the other variant adds only a clinic name.
 * Any slot may be left null.
 */
namespace QuanoLin.Data.Models
{
    public class ClinicInformation
    {
        public ClinicInformationDental ClinicInformationDental { get; set; }
        public ClinicInformationDrug ClinicInformationDrug { get; set; }
        public ClinicInformationExtendedHealthCare ClinicInformationExtendedHealthCare { get; set; }
        public ClinicInformationOtherExtendedHealthCare ClinicInformationOtherExtendedHealthCare { get; set; }
    }


    public class ClinicInformationBase
    {
        public int ClinicId { get; set; }
        public string RegistrationNumber { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string PhoneNumber { get; set; }
        public string PostalCode { get; set; }
        public Province Province { get; set; }
    }

    public class ClinicInformationDental : ClinicInformationBase
    {
        public string PractitionerAssignmentAuth { get; set; }
        public string ProviderAssignmentAuth { get; set; }
        public string ProviderCode { get; set; }
        public string PractitionerCode { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }

    public class ClinicInformationDrug : ClinicInformationBase
    {
        public string ProviderAssignmentAuth { get; set; }
        public string ProviderCode { get; set; }
        public string ClinicName { get; set; }
    }

    /// <summary>
    /// Declares the same six members as ClinicInformationDental but is a separate type, so one
    /// cannot stand in for the other.
    /// </summary>
    public class ClinicInformationExtendedHealthCare : ClinicInformationBase
    {
        public string PractitionerAssignmentAuth { get; set; }
        public string ProviderAssignmentAuth { get; set; }
        public string ProviderCode { get; set; }
        public string PractitionerCode { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
    }

    public class ClinicInformationOtherExtendedHealthCare : ClinicInformationBase
    {
        public string ClinicName { get; set; }
    }
}
