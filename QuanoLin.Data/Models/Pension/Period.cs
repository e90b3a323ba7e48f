/*
 * Describes a date range with a last-updated time. Contribution starts as an empty object, so
 * callers can set its fields directly.
 */
using System;

namespace QuanoLin.Data.Models.Pension
{
    public class Period
    {
        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public DateTime LastUpdated { get; set; }

        public Contribution Contribution { get; set; } = new Contribution();
    }
}
