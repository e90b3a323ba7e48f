/*
 * Postal address and phone number holder whose province is the typed Province value rather than
 * free text.
 */
namespace QuanoLin.Data.Models.SubmitAClaim
{
    public class ContactInformation
    {
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public Province Province { get; set; }
        public string PostalCode { get; set; }
        public string PhoneNumber { get; set; }
    }
}
