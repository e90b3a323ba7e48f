/*
 * Backs a list of claim items. The view binds to ClaimItems, and tapping an item pushes a
 * ClaimDetailsView for that item onto the navigation stack.
 */
using System;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources;
using QuanoLin.Mobile.Views.Claims;
using Xamarin.Forms;
using SymeFen.Mobile.Core;
using SymeFen.Mobile.Core.Manager;

namespace QuanoLin.Mobile.ViewModels
{
    public class ClaimActivityItemsViewModel : ViewModel<ClaimActivityItemsViewResources>
    {
        public ClaimActivityItemsViewModel()
        {
        }

        BatchableObservableCollection<ClaimItemObservable> _ClaimItems = new BatchableObservableCollection<ClaimItemObservable>();
        public BatchableObservableCollection<ClaimItemObservable> ClaimItems
        {
            get { return _ClaimItems; }
            set { SetProperty(ref _ClaimItems, value); }
        }


        Xamarin.Forms.Command<ClaimItemObservable> _ClaimItemTappedCommand;
        public Xamarin.Forms.Command<ClaimItemObservable> ClaimItemTappedCommand
        {
            get
            {
                // The command is created on first access and cached, so every binding shares it.
                // The tapped item arrives as the command parameter, and the tap is logged before
                // navigating.
                return _ClaimItemTappedCommand ?? (_ClaimItemTappedCommand = new Xamarin.Forms.Command<ClaimItemObservable>(async (ClaimItemObservable claim) =>
                {
                    TrackUserInteractionEvent("ClaimItemTappedCommand");
                    await Navigation.PushAsync(new ClaimDetailsView(claim));
                }));
            }
        }
    }
}
