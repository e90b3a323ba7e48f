/*
 * Plain data holder for a person's first and last name and birthdate.
 */
using System;

namespace QuanoLin.Data.Models.Pension
{
    public class Person
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public DateTime Birthdate { get; set; }
    }
}
