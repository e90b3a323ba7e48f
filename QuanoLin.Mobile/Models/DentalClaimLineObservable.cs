/*
 * Dental line view model. The base class gets its title id from ClaimLineId and its submitted
 * amount from the line's Total().
 */
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Mobile.ViewResources.SubmitClaim;
namespace QuanoLin.Mobile.Models
 {
    public  class DentalClaimLineObservable : ClaimLineObservable<DentalClaimLineWithServerResult,DentalExpensesViewResources>
    {

        public DentalClaimLineObservable(DentalClaimLineWithServerResult item, DentalExpensesViewResources stringResources) : base(item, stringResources)
        {
        }

        /// <summary>
        /// Runs inside the base constructor, after the base has set Item.
        /// </summary>
        protected internal override string ItemClaimLineId { 
            get
            {
                return Item.ClaimLineId.ToString(); 
            }
        }

        protected internal override string SubmittedAmountInternal()
        {
            return this.Item.Total().ToCurrency();
        }
    }

    /// <summary>
    /// A dental claim line that also carries the server's response.
    /// </summary>
    public class DentalClaimLineWithServerResult : DentalClaimLine {
        public DentalExpenses ServerResponse { get; set; }
    }
 }
