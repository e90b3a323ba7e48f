/*
 * A dependent's record: a numeric id, name parts, relationship, birth date, patient id, status
 * text and a flag for whether consent is required.
 */
using System;

namespace QuanoLin.Data.Models
{
    public class Dependent
    {
        public int DepId { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Relationship { get; set; }
        public DateTime BirthDate { get; set; }
        public string PatientId { get; set; }
        public bool IsConsentRequired { get; set; }
        public string Status { get; set; }
    }
}
