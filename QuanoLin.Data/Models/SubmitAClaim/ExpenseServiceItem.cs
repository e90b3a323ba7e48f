/*
 * Describes one service with a Category, a Name and NameEnglish, and a ServiceCode.
 */
namespace QuanoLin.Data.Models.SubmitAClaim
{
    public class ExpenseServiceItem
    {
        public string Category { get; set; }
        public string Name { get; set; }
        public string NameEnglish { get; set; }
        public string ServiceCode { get; set; }
    }
}
