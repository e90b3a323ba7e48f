/*
 * Manages the list of dental expense lines for a claim, kept in
 * SubmitNewClaimState.DentalClaimLineItems. Adding or editing pushes an AddDentalExpenseView with
 * a save callback and a cancel callback. On save, the line is written into the collection, every
 * line is renumbered, the collection is stored back in the claim state, properties are refreshed
 * and the page is popped. Cancel only pops the page.
 */
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources.SubmitClaim;
using QuanoLin.Mobile.Views.SubmitClaim;
using SymeFen.Mobile.Core;
using System.Linq;
using System.Threading.Tasks;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim
{
    public class DentalExpensesViewModel : ExpensesViewModel<DentalExpensesViewResources, DentalClaimLineObservable>
    {
        public override void CalculateTotals()
        {
            this.TotalExpenses = ExpenseLineItems.Sum(t=>t.Item.Total()).ToCurrency();
        }

        protected override void LoadFromState()
        {
            ExpenseLineItems = SubmitNewClaimState.DentalClaimLineItems;
            // A missing state list is replaced with an empty collection, so the add and edit
            // callbacks always have a list to work on.
            if (ExpenseLineItems == null)
                ExpenseLineItems = new BatchableObservableCollection<DentalClaimLineObservable>();
            UpdateProperties();
        }

        protected override Task OnAddItemItneral()
        {
            return SubmitClaimNavigation.PushAsync(new AddDentalExpenseView(lineItem =>
                {
                    ExpenseLineItems.Add(new DentalClaimLineObservable(lineItem, StringResources));
                    UpdateClaimLineItemIds();
                    SubmitNewClaimState.DentalClaimLineItems = ExpenseLineItems;
                    UpdateProperties();
                    SubmitClaimNavigation.PopAsync();
                },()=>
                {
                    SubmitClaimNavigation.PopAsync();
                }));
        }

        protected override void OnDeleteItemInternal()
        {
            UpdateClaimLineItemIds();
            UpdateProperties();
        }

        protected override Task OnEditItemIternal(DentalClaimLineObservable li)
        {
            return SubmitClaimNavigation.PushAsync(new AddDentalExpenseView(li.Item, item =>
            {
                // The edited line replaces the old one at the same index, so list order and
                // numbering stay as they were.
                var index = ExpenseLineItems.IndexOf(li);
                ExpenseLineItems.RemoveAt(index);
                ExpenseLineItems.Insert(index, new DentalClaimLineObservable(item, StringResources));
                SubmitNewClaimState.DentalClaimLineItems = ExpenseLineItems;
                UpdateClaimLineItemIds();
                UpdateProperties();
                SubmitClaimNavigation.PopAsync();
            }, ()=>
            {
                SubmitClaimNavigation.PopAsync();
            }));
        }

        private void UpdateClaimLineItemIds()
        {
            for (var i = 0; i < ExpenseLineItems.Count; i++)
            {
                var li = ExpenseLineItems[i];
                li.Item.ClaimLineId = i + 1;
                li.TitleText = string.Format("{0} {1}", this.StringResources.ClaimLineCellText, i + 1);
            }
        }
    }
}
