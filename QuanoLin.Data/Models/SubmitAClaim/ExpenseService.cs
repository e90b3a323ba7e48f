/*
 * Wraps a list of expense service items; the list starts null.
 */
using System.Collections.Generic;

namespace QuanoLin.Data.Models.SubmitAClaim
{
    public class ExpenseService
    {
        public List<ExpenseServiceItem> ExpenseServiceList {get;set;}
    }
}
