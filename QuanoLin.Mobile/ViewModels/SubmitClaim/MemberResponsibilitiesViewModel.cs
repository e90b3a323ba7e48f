/*
 * Backs the member-responsibilities terms page. It loads the "submitClaimTerms" content into
 * TermsContent and passes Cancel and Agree taps on to callbacks that the owner sets.
 */
using System;
using QuanoLin.Data.Models;
using QuanoLin.Mobile.ViewResources.SubmitClaim;
using SymeFen.Mobile.Core;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim
{
    public class MemberResponsibilitiesViewModel : ViewModel<MemberResponsibilitiesViewResources>
    {
        private Command _CancelTappedCommand;
        private Command _AgreeTappedCommand;
        private string _TermsContent = "";

        public MemberResponsibilitiesViewModel()
        {
            StartRetrievingContent("submitClaimTerms", (ContentItemText item) =>
            {
                // The content is wrapped in a div that sets the text colour. A null item leaves
                // the div empty.
                TermsContent = $"<div style='color: rgba(0,0,0,0.87);'>{item?.Content}</div>";
            });
        }

        public string TermsContent
        {
            get => _TermsContent;
            set => SetProperty(ref _TermsContent, value);
        }

        /// <summary>
        /// Both callbacks have internal setters and may be left unset; the commands invoke them
        /// null-safely, so a tap with no callback only logs the event.
        /// </summary>
        public Action CancelCallback { get; internal set; }

        public Action AgreeCallback { get; internal set; }

        public Command CancelTappedCommand => _CancelTappedCommand ?? (_CancelTappedCommand = new Command(() =>
        {
            TrackUserInteractionEvent(nameof(CancelTappedCommand));
            CancelCallback?.Invoke();
        }));

        public Command AgreeTappedCommand => _AgreeTappedCommand ?? (_AgreeTappedCommand = new Command(() =>
        {
            TrackUserInteractionEvent(nameof(AgreeTappedCommand));
            AgreeCallback?.Invoke();
        }));
    }
}
