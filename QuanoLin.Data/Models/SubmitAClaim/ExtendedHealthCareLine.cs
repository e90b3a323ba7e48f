/*
 * Describes one health-care claim line, shaped like the dental and drug lines: id, text
 * ServiceDate, line details and COBField.
 */
namespace QuanoLin.Data.Models.SubmitAClaim
{
    public class ExtendedHealthCareLine
    {
        public int ClaimLineId { get; set; }
        public string ServiceDate { get; set; }
        public ExtendedHealthCareLineInfo ExtendedHealthCareLineInfo { get; set; }
        public COBField COBField { get; set; }
    }
}
