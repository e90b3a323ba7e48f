/*
 * Adapts an extended health care claim line to the generic claim line base class, supplying the
 * line id as text and the line total as currency.
 */
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Mobile.ViewResources.SubmitClaim.Ehc;

namespace QuanoLin.Mobile.Models
{
    public class ExtendedHealthCareClaimLineObservable : ClaimLineObservable<ExtendedHealthCareLine, EhcExpensesViewResources>
    {
        public ExtendedHealthCareClaimLineObservable(ExtendedHealthCareLine item, EhcExpensesViewResources stringResources) : base(item, stringResources)
        {
            // ExtendedHealthCareLineInfo and its ServiceCode must be present, because the expense
            // type is derived from the code during construction.
            ExpenseType = item.ExtendedHealthCareLineInfo.ServiceCode.ExpenseTypeFromServiceCode();
        }

        protected internal override string ItemClaimLineId => Item.ClaimLineId.ToString();

        protected internal override string SubmittedAmountInternal()
            => Item.Total().ToCurrency();
    }
}
