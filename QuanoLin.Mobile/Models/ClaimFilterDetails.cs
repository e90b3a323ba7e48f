/*
 * Claim query criteria and paging, defaulting to the last three years, page 1 and 20 items per
 * page.
 */
using System;
using QuanoLin.Data.Models;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.Models
{
    public  class ClaimFilterDetails
    {
        
        /// <summary>
        /// 365*3 ignores leap days, so the window starts 1095 days before the object was created.
        /// </summary>
        public DateTime StartDate { get; set; } = DateTime.Now.Subtract(new TimeSpan(365*3,0,0,0));
        public DateTime EndDate { get; set; } = DateTime.Now;

        /// <summary>
        /// Local and unspecified dates are read as local time when converted to epoch seconds.
        /// </summary>
        public long StartDateUnix => new DateTimeOffset(StartDate).ToUnixTimeSeconds();

        public long EndDateUnix => new DateTimeOffset(EndDate).ToUnixTimeSeconds();

        public int BenefitId { get; set; }

        public int DependentId { get; set; }

        public int PageNumber { get; set; } = 1;

        public int PageSize { get; set; } = 20;

        public int ClaimStatus { get; set; }

        public bool ReceiptsOnly { get; set; }

        /// <summary>
        /// Copies every filter but resets paging to page 1 of 20, so a cloned filter always starts
        /// a fresh query.
        /// </summary>
        public ClaimFilterDetails Clone()
        {
            return new ClaimFilterDetails()
            {
                StartDate = StartDate,
                EndDate = EndDate,
                PageNumber = 1,
                BenefitId = BenefitId,
                ClaimStatus = ClaimStatus,
                DependentId = DependentId,
                ReceiptsOnly = ReceiptsOnly,
                PageSize = 20
            };
        }

    }
}
