/*
 * Lists the lines of a submitted claim and opens the reason codes for a tapped line.
 * SetClaimLineItems turns the data-model lines into bindable observables using this screen's
 * string resources. A tap pushes ClaimConfirmationReasonCodesView with that line's explanation of
 * benefits, but only when the line reports reason codes. The Next button does nothing on this
 * screen.
 */
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources.SubmitClaim;
using QuanoLin.Mobile.Views.SubmitClaim;
using SymeFen.Mobile.Core;
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim
{
    public class ClaimConfirmationClaimLinesViewModel : SubmitClaimViewModel<ClaimConfirmationClaimLinesViewResources>
    {
        public ClaimConfirmationClaimLinesViewModel()
        {
            // The back button is the only way to leave, since Next does nothing here.
            this.ShowNavigationBackButton = true;
        }

        private BatchableObservableCollection<ClaimLinesObservable> _ClaimLines;
        public BatchableObservableCollection<ClaimLinesObservable> ClaimLines
        {
            get => _ClaimLines;
            set => SetProperty(ref _ClaimLines, value);
        }

        private Command<ClaimLinesObservable> _ClaimLineItemTappedCommand;
        public Command<ClaimLinesObservable> ClaimLineItemTappedCommand
        {
            get
            {
                return _ClaimLineItemTappedCommand ??
                    (_ClaimLineItemTappedCommand = new Command<ClaimLinesObservable>
                    (async (item) =>
                    {
                        TrackUserInteractionEvent(nameof(ClaimLineItemTappedCommand));

                        // Lines without reason codes ignore the tap, and no feedback is shown.
                        if (item.ReasonCodesAvailable)
                        {
                            await this.SubmitClaimNavigation.PushAsync(new ClaimConfirmationReasonCodesView(item.Item.ExplanationOfBenefits));
                        }
                    }));
            }
        }

        public void SetClaimLineItems(List<Data.Models.SubmitAClaim.ClaimLines> claimLines)
        {
            // The whole collection is replaced, so bindings rebind to a new list rather than
            // seeing item-level changes.
            this.ClaimLines = claimLines.ToObservable(this.StringResources);
        }

        protected override System.Threading.Tasks.Task NextButtonTappedInternal()
        {
            // An already-completed task keeps the base Next flow working without moving forward.
            return System.Threading.Tasks.Task.CompletedTask;
        }
    }
}
