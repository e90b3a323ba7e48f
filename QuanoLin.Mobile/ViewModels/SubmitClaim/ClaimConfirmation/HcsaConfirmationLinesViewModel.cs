/*
 * Backs the HCSA claim-lines list shown after a submission. SetConfirmationItems converts
 * confirmation entries into HcsaConfirmationObservable items. Tapping one pushes a view of that
 * entry's claim lines onto the submit-claim navigation. The Next button does nothing on this
 * screen.
 */
using System;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources.SubmitClaim;
using QuanoLin.Mobile.Views.SubmitClaim;
using Xamarin.Forms;
using System.Linq;
using SymeFen.Mobile.Core;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim.ClaimConfirmation
{
    public class HcsaConfirmationLinesViewModel : SubmitClaimViewModel<HcsaConfirmationLinesViewResources>
    {
        private BatchableObservableCollection<HcsaConfirmationObservable> _Items;
        private Command<HcsaConfirmationObservable> _ClaimConfirmationItemTappedCommand;

        public HcsaConfirmationLinesViewModel()
        {

        }

        #region Properites
        public BatchableObservableCollection<HcsaConfirmationObservable> Items
        {
            get { return _Items; }
            set { SetProperty(ref _Items, value); }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Expects a non-null item; its Item.ClaimLines is passed straight to the claim lines view.
        /// </summary>
        public Command<HcsaConfirmationObservable> ClaimConfirmationItemTappedCommand => _ClaimConfirmationItemTappedCommand ?? (_ClaimConfirmationItemTappedCommand = new Command<HcsaConfirmationObservable>(async (item) =>
        {
            TrackUserInteractionEvent(nameof(ClaimConfirmationItemTappedCommand));
            await SubmitClaimNavigation.PushAsync(new ClaimConfirmationClaimLinesView(item.Item.ClaimLines));
        }));

        #endregion

        #region Interface
        public void SetConfirmationItems(BatchableObservableCollection<SubmitAClaimConfirmationObservable> items)
        {
            // Builds a new collection and assigns it through the property, so Items raises one
            // change notification; each entry is built with this view model's StringResources.
            Items = new BatchableObservableCollection<HcsaConfirmationObservable>(items.Select((t) =>
            {
                return new HcsaConfirmationObservable(t.Item, StringResources);
            }));
        }
        #endregion

        protected override System.Threading.Tasks.Task NextButtonTappedInternal()
        {
            // Returns an already completed Task, so tapping Next here has no effect.
            return System.Threading.Tasks.Task.CompletedTask;
        }
    }
    }
