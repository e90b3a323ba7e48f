/*
 * Adapts a drug claim line to the generic claim line base class. It supplies the line id as text
 * and the submitted amount as the line total formatted as currency.
 */
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Mobile.ViewResources.SubmitClaim;

namespace QuanoLin.Mobile.Models
{
    public class DrugClaimLineObservable : ClaimLineObservable<DrugClaimLine, DrugExpensesViewResources>
    {
        public DrugClaimLineObservable(DrugClaimLine item, DrugExpensesViewResources stringResources) : base(item, stringResources)
        {
        }

        protected internal override string ItemClaimLineId => Item.ClaimLineId.ToString();

        protected internal override string SubmittedAmountInternal()
            => Item.Total().ToCurrency();
    }
}
