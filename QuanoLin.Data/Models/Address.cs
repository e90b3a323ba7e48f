/*
 * A postal address record with an id, a type label, three street lines, and city, province,
 * country and postal code, all as plain strings.
 */
namespace QuanoLin.Data.Models
{
    public class Address
    {
        public int Id { get; set; }
        public string AddressType { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        public string City { get; set; }
        public string Province { get; set; }
        public string Country { get; set; }
        public string PostalCode { get; set; }
    }
}
