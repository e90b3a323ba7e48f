/*
 * Search request carrying DentalProcCode and SegmentCode as plain strings, with no validation
 * attributes.
 */
using System.ComponentModel.DataAnnotations;

namespace QuanoLin.Data.Models
{
    public class SearchDentalSegmentCodeRequest
    {  
        public string DentalProcCode { get; set; }
        public string SegmentCode { get; set; }
    }
}
