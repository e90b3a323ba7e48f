/*
 * Holds the union membership start date and a Duration stored as a double.
 */
using System;

namespace QuanoLin.Data.Models.Pension
{
    public class Membership
    {
        public DateTime StartDate { get; set; }

        public double Duration { get; set; }
    }
}
