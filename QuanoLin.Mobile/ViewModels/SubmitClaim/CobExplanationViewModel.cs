/*
 * View model for the COB explanation screen. It loads the "cobExplanation" text in up to two
 * steps: a forced refresh first, then a non-forced retrieval if that gives no item. If no item is
 * found, or the item's content is empty, it shows StringResources.DefaultCobContent. Done and
 * Cancel both only invoke DoneCallback.
 */
using System;
using QuanoLin.Data.Models;
using QuanoLin.Mobile.ViewResources.SubmitClaim;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim
{
    public class CobExplanationViewModel : ViewModel<CobExplanationViewResources>
    {
        public CobExplanationViewModel()
        {
            // forceRefresh is true here, so the first attempt asks for fresh content.
            StartRetrievingContent("cobExplanation", ContentCallback, forceRefresh: true);
        }

        private void ContentCallback(ContentItemText t)
        {
            if (t == null)
            {
                // The fallback call uses forceRefresh false. A non-null result re-enters
                // ContentCallback and takes the else branch, so there is no further retry.
                StartRetrievingContent("cobExplanation", c => { if (c == null) Content = StringResources.DefaultCobContent; else ContentCallback(c); }, forceRefresh: false);
            }
            else 
            {
                    // An item whose text is null or empty is treated the same as a missing item.
                    if (string.IsNullOrEmpty(t.Content))
                    {
                        Content = StringResources.DefaultCobContent;
                    }
                    else
                    {
                        Content = t.Content;
                    }
            }
        }

        string _Content = "";
        public string Content 
        { 
            get { return _Content; } 
            set { SetProperty( ref _Content , value ); }
        }

        public Action DoneCallback { get; set; }

        Command _DoneTappedCommand;

        public Command DoneTappedCommand => _DoneTappedCommand ?? (_DoneTappedCommand = new Command(() =>
        {
            TrackUserInteractionEvent();
            DoneCallback?.Invoke();
        }));

        Command _CancelTappedCommand;

        public Command CancelTappedCommand => _CancelTappedCommand ?? (_CancelTappedCommand = new Command(() =>
        {
            TrackUserInteractionEvent();
            // Cancel deliberately does the same as Done, so the caller handles one callback for
            // both.
            DoneCallback?.Invoke();
        }));
    }
}
