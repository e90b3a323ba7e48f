/*
 * Keeps a claim's list of extended health care expense lines in step with SubmitNewClaimState. Add
 * and edit each push an AddEhcExpenseView. Its save callback inserts or replaces an observable
 * line, renumbers every line, writes the collection back to the state, calls UpdateProperties and
 * pops the page. Its cancel callback only pops. Deleting a line also renumbers the remaining
 * lines.
 */
using System;
using QuanoLin.Data.Models;
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources.SubmitClaim.Ehc;
using QuanoLin.Mobile.Views.SubmitClaim.Ehc;
using System.Linq;
using System.Threading.Tasks;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim.Ehc
{
    public class EhcExpensesViewModel : ExpensesViewModel<EhcExpensesViewResources, ExtendedHealthCareClaimLineObservable>
    {
        public EhcExpensesViewModel()
        {
        }

        public override void CalculateTotals()
        {
            this.TotalExpenses = this.ExpenseLineItems.Total().ToCurrency();
        }

        private void UpdateClaimLineItemIds()
        {
            // Ids and titles follow list position from 1. After deleting the second of three
            // lines, the other two become id 1 and id 2, titled with ClaimLineCellText followed by
            // 1 and 2.
            for (int i = 0; i < this.ExpenseLineItems.Count; i++)
            {
                this.ExpenseLineItems[i].Item.ClaimLineId = i + 1;
                this.ExpenseLineItems[i].TitleText = string.Format("{0} {1}", this.StringResources.ClaimLineCellText, i + 1);

            }
        }

        protected override void LoadFromState()
        {
            // When the state holds no collection, an empty one is used here; it is stored back
            // into the state on the first add or edit.
            ExpenseLineItems = SubmitNewClaimState.ExtendedHealthCareLineItems ?? new BatchableObservableCollection<ExtendedHealthCareClaimLineObservable>();
            UpdateProperties();
        }

        protected override void OnDeleteItemInternal()
        {
            UpdateClaimLineItemIds();
            UpdateProperties();
        }

        protected override Task OnEditItemIternal(ExtendedHealthCareClaimLineObservable li)
        {
            return SubmitClaimNavigation.PushAsync(new AddEhcExpenseView(li.Item, item =>
            {
                // Removing and inserting at the same index swaps in a new wrapper for the edited
                // item while keeping the line's position in the list.
                var itemIndex = ExpenseLineItems.IndexOf(li);
                ExpenseLineItems.RemoveAt(itemIndex);
                ExpenseLineItems.Insert(itemIndex, new ExtendedHealthCareClaimLineObservable(item, StringResources));

                // Assigns the collection to the state, so the state holds it even if it started as
                // the empty list from LoadFromState.
                SubmitNewClaimState.ExtendedHealthCareLineItems = ExpenseLineItems;

                UpdateClaimLineItemIds();
                UpdateProperties();

                SubmitClaimNavigation.PopAsync();
            }, () =>
            {
                SubmitClaimNavigation.PopAsync();
            }));
        }

        protected override Task OnAddItemItneral()
        {
            return SubmitClaimNavigation.PushAsync(new AddEhcExpenseView(lineItem =>
            {
                // A new line is appended at the end, and renumbering then gives it the next id,
                // such as 3 when two lines already exist.
                ExpenseLineItems.Add(new ExtendedHealthCareClaimLineObservable(lineItem, StringResources));
                UpdateClaimLineItemIds();
                SubmitNewClaimState.ExtendedHealthCareLineItems = ExpenseLineItems;
                UpdateProperties();

                SubmitClaimNavigation.PopAsync();
            }, () =>
            {
                SubmitClaimNavigation.PopAsync();
            }));
        }
    }
}
