/*
 * Loads the terms text from the content cache under the key "terms" and exposes it as HTML for the
 * view, along with a command that closes the modal page.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels
{
    using ViewResources;

    public class TermsViewModel : ViewModel<TermsViewResources>
    {
        private Command _CloseTappedCommand;

        public TermsViewModel()
        {
            IsBusy = true;

            Device.BeginInvokeOnMainThread(() =>
            {
                StartRetrievingContent("terms", item => {
                    // Wraps the text in a div that sets its colour. A missing item or locale text
                    // yields an empty div.
                    TermsContent = $"<div style='color: rgba(0,0,0,0.87);'>{item?.Content}</div>";
                });
            });
        }

        private string _TermsContent = "";
        public string TermsContent
        {
            get => _TermsContent;
            set => SetProperty(ref _TermsContent, value);
        }

        public Command CloseTappedCommand => _CloseTappedCommand ?? (_CloseTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent(nameof(CloseTappedCommand));
            await Navigation.PopModalAsync();
        }));

    }
}
