/*
 * Generic base for claim screens that list expense lines: it owns the line collection, the add,
 * edit and delete commands, the running total and the flags that drive the empty state and the add
 * and next buttons. Subclasses supply loading from saved state, totals and the add, edit and
 * delete hooks. The commands delegate to these hooks, and UpdateProperties recomputes every
 * derived flag from the current count. The next button opens the claim review.
 */
using System;
using System.Threading.Tasks;
using QuanoLin.Data.Models;
using QuanoLin.Mobile.Views.SubmitClaim;
using SymeFen.Mobile.Core;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim
{
    public abstract class ExpensesViewModel<TViewResources, TObservableObject> : SubmitClaimViewModel<TViewResources>
        where TViewResources : SymeFen.Mobile.Core.ViewResources
        where TObservableObject : ObservableObject
    {
        BatchableObservableCollection<TObservableObject> _ExpenseLineItems;
        Command<TObservableObject> _DeleteLineItemTappedCommand;
        Command<TObservableObject> _EditLineItemTappedCommand;
        Command _AddExpenseTappedCommand;
        bool _AddButtonEnabled = true;
        bool _ShowEmptyState = true;
        /// <summary>
        /// Starts as zero in currency format so the total displays before CalculateTotals first
        /// runs.
        /// </summary>
        string _TotalExpenses = "0".ToCurrency();


        public ExpensesViewModel()
        {
            // Next is disabled first; LoadFromState then runs the subclass override, which can
            // enable it through UpdateProperties if saved lines exist.
            NextButtonEnabled = false;
            LoadFromState();
        }

        public BatchableObservableCollection<TObservableObject> ExpenseLineItems
        {
            get => _ExpenseLineItems; set => SetProperty(ref _ExpenseLineItems, value);
        }

        public bool AddButtonEnabled
        {
            get => _AddButtonEnabled;
            set => SetProperty(ref _AddButtonEnabled, value);
        }

        public bool ShowEmptyState
        {
            get => _ShowEmptyState;
            set => SetProperty(ref _ShowEmptyState, value);
        }

        public string TotalExpenses
        {
            get => _TotalExpenses;
            set => SetProperty(ref _TotalExpenses, value);
        }

        public Command<TObservableObject> DeleteLineItemTappedCommand
        {
            // Created on first access and cached, so every binding gets the same command instance.
            get => _DeleteLineItemTappedCommand ?? (_DeleteLineItemTappedCommand = new Command<TObservableObject>(async li =>
                       {
                           // The tap is tracked before the confirmation, so declined deletions are
                           // counted too.
                           TrackUserInteractionEvent("DeleteLineItemTappedCommand");
                           if (await DisplayYesNo("", StringResources.GetErrorMessage("DeleteConfirmation")))
                           {
                               // The item is removed only after the user confirms, and the
                               // subclass hook then runs against the shortened list; declining
                               // leaves everything unchanged.
                               ExpenseLineItems.Remove(li);
                               OnDeleteItemInternal();
                           }
                       }));
        }

        public Command<TObservableObject> EditLineItemTappedCommand
        {
            get => _EditLineItemTappedCommand ?? (_EditLineItemTappedCommand = new Command<TObservableObject>(async li =>
                { 
                    TrackUserInteractionEvent("EditLineItemTappedCommand");
                    await OnEditItemIternal(li);
                }));
        }

        public Command AddExpenseTappedCommand
        {
            get => _AddExpenseTappedCommand ?? (_AddExpenseTappedCommand = new Command(async () => 
                { 
                    TrackUserInteractionEvent("AddExpenseTappedCommand");
                    await OnAddItemItneral();
                }));
        }

        protected abstract Task OnAddItemItneral();
        protected abstract Task OnEditItemIternal(TObservableObject item);
        protected abstract void LoadFromState();
        protected abstract void OnDeleteItemInternal();
        public abstract void CalculateTotals();

        protected override Task NextButtonTappedInternal()
        {
            return SubmitClaimNavigation.PushAsync(new ClaimReviewView());
        }

        /// <summary>
        /// Expects ExpenseLineItems to be non-null. It derives the screen state from the count:
        /// zero lines shows the empty state and disables Next.
        /// </summary>
        internal void UpdateProperties()
        {
            ShowEmptyState = ExpenseLineItems.Count == 0;
            NextButtonEnabled = ExpenseLineItems.Count > 0;
            CalculateTotals();
            // At most 7 lines: with 6 the add button stays enabled, and reaching 7 disables it
            // until a line is deleted.
            AddButtonEnabled = ExpenseLineItems.Count < 7;
        }
    }
}
