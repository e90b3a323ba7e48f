/*
 * Holds claim history filter and paging values and exposes them in the form an API call takes:
 * dates as yyyy-MM-dd, and an empty name or type as "All".
 */
using System;

namespace QuanoLin.Mobile.Models
{
    public class HcsaClaimFilter
    {
        public string StartDateForFilterApi { get => StartDate.ToString("yyyy-MM-dd"); }
        public string EndDateForFilterApi { get => EndDate.ToString("yyyy-MM-dd"); }
        public string PatientName {get;set;}
        public string PatientNameForApi { get => string.IsNullOrEmpty(this.PatientName) ? "All" : this.PatientName; }
        public string ClaimType { get; set; }
        public string ClaimTypeForApi { get => string.IsNullOrEmpty(this.ClaimType) ? "All" : this.ClaimType; }
        /// <summary>
        /// The start date is 365 times 3, or 1095 days, before the moment of creation, not adjusted
        /// for leap days. The end date is also fixed at creation.
        /// </summary>
        public DateTime StartDate { get; set; } = DateTime.Now.Subtract(new TimeSpan(365*3, 0, 0, 0));
        public DateTime EndDate { get; set; } = DateTime.Now;
        public int PageNumber { get; set; } = 1;
        public int PageSize { get; set; } = 20;
    }
}
