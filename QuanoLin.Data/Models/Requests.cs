/*
 * Defines request bodies: a banking update that carries the current password and client IP, a
 * name-value activity note, and two category requests. The Required attributes on the category
 * requests make validation reject a missing value.
 */
using System.ComponentModel.DataAnnotations;

namespace QuanoLin.Data.Models
{
    public class ActivityNote
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class BankingInformationUpdateRequest
    {
        public string CurrentPassword { get; set; }
        public string TransitNumber { get; set; }
        public string InstitutionNumber { get; set; }
        public string AccountNumber { get; set; }
        public string ClientIP { get; set; }
    }

    public class ExpenseServicesRequest
    {
        /// <summary>
        /// With default settings, Required rejects null, empty and whitespace-only strings and
        /// reports the given ErrorMessage.
        /// </summary>
        [Required(ErrorMessage = "Category type must not be null.")]
        public string CategoryType { get; set; }
    }

    public class PreviouslyUsedPractitionersByTypeRequest
    {
        [Required(ErrorMessage = "The CATEGORY can not be empty.")]
        public string Category { get; set; }
    }
}
