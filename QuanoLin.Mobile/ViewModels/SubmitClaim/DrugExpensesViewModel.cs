/*
 * Drug-specific list screen of a claim: it keeps the drug claim lines in
 * SubmitNewClaimState.DrugClaimLineItems and sums their totals. Add and edit push an
 * AddDrugExpenseView with a save callback and a cancel callback. Saving stores the line in the
 * list, writes the list back to the shared state, renumbers all lines, refreshes the derived
 * screen properties and pops the view; cancelling only pops. Deleting, which the base class does,
 * is followed by the same renumbering.
 */
using System;
using System.Linq;
using QuanoLin.Data.Models.SubmitAClaim;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources.SubmitClaim;
using QuanoLin.Mobile.Views.SubmitClaim;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim
{
    public class DrugExpensesViewModel : ExpensesViewModel<DrugExpensesViewResources, DrugClaimLineObservable>
    {
        public override void CalculateTotals()
        {
            TotalExpenses = ExpenseLineItems.Sum(t => t.Item.Total()).ToCurrency();
        }

        protected override void LoadFromState()
        {
            // Called from the base constructor, so it runs before any constructor body of this
            // class; a missing saved list is replaced by an empty one so Count and Sum work.
            ExpenseLineItems = SubmitNewClaimState.DrugClaimLineItems;

            if (ExpenseLineItems == null)
            {
                ExpenseLineItems = new BatchableObservableCollection<DrugClaimLineObservable>();
            }

            UpdateProperties();
        }
        protected override System.Threading.Tasks.Task OnAddItemItneral()
        {
            return SubmitClaimNavigation.PushAsync(new AddDrugExpenseView(lineItem =>
                {
                    // The new line is appended, then numbered, which replaces whatever ClaimLineId
                    // it arrived with by its 1-based position.
                    ExpenseLineItems.Add(new DrugClaimLineObservable(lineItem, StringResources));
                    UpdateClaimLineItemIds();
                    SubmitNewClaimState.DrugClaimLineItems = ExpenseLineItems;
                    UpdateProperties();
                    SubmitClaimNavigation.PopAsync();
                }, () => { SubmitClaimNavigation.PopAsync(); }));
        }

        protected override void OnDeleteItemInternal()
        {
            UpdateClaimLineItemIds();
            UpdateProperties();
        }

        protected override System.Threading.Tasks.Task OnEditItemIternal(DrugClaimLineObservable li)
        {
            return SubmitClaimNavigation.PushAsync(new AddDrugExpenseView(li.Item, item =>
                {
                    // The edited line replaces the old wrapper at the same index, so its position
                    // and number in the list stay the same.
                    var index = ExpenseLineItems.IndexOf(li);
                    ExpenseLineItems.RemoveAt(index);
                    ExpenseLineItems.Insert(index, new DrugClaimLineObservable(item, StringResources));

                    SubmitNewClaimState.DrugClaimLineItems = ExpenseLineItems;
                    UpdateClaimLineItemIds();
                    UpdateProperties();

                    SubmitClaimNavigation.PopAsync();
                }, () => { SubmitClaimNavigation.PopAsync(); }
                ));
        }

        void UpdateClaimLineItemIds()
        {
            for (int i = 0; i < ExpenseLineItems.Count; i++)
            {
                ExpenseLineItems[i].Item.ClaimLineId = (i + 1);
                ExpenseLineItems[i].TitleText = string.Format("{0} {1}", StringResources.ClaimLineCellText, i + 1);
            }
        }
    }
}
