/*
 * Search request whose three strings are all required under DataAnnotations validation; by default
 * an empty string also fails Required.
 */
using System.ComponentModel.DataAnnotations;

namespace QuanoLin.Data.Models
{
    public class SearchPractitionerByPhoneNumberAndPostalCodeRequest
    {
        [Required(ErrorMessage = "The CATEGORY can not be empty.")]
        public string Category { get; set; }

        /// <summary>
        /// StringLength sets only a maximum. 13 fits "(000)000-0000" exactly, and shorter strings
        /// still pass.
        /// </summary>
        [Required]
        [StringLength(13, ErrorMessage = "The PHONE NUMBER is not in the correct format. The string must have the following format: (000)000-0000")]
        public string PhoneNumber { get; set; }

        /// <summary>
        /// The maximum of 7 is the length of "A0A 0A0" including its space; the letter and digit
        /// pattern itself is not checked.
        /// </summary>
        [Required]
        [StringLength(7, ErrorMessage = "The POSTAL CODE is not in the correct format. The string must have the following format: A0A 0A0")]
        public string PostalCode { get; set; }
    }
}
