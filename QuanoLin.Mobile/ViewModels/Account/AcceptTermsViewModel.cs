/*
 * Displays the terms text fetched under the "terms" key and lets the user switch acceptance on and
 * off, with the done command enabled only while Accepted is true. On done it stores an acceptance
 * record in app preferences, holding the current app version and both usernames. It then pushes
 * the root tabbed view and strips every earlier page from the navigation stack. Cancel simply pops
 * back.
 */
using System;
using QuanoLin.Mobile.ViewResources.Account;
using Xamarin.Forms;
using Plugin.Media;
using Plugin.Media.Abstractions;
using QuanoLin.Mobile.Views.Claims;
using QuanoLin.Mobile.Views;
using SymeFen.Identity;
using SymeFen.Mobile.Core.Manager;

namespace QuanoLin.Mobile.ViewModels.Account
{
    public class AcceptTermsViewModel : ViewModel<AcceptTermsViewResources>
    {
        private bool _Accepted;
        private Command _DoneTappedCommand, _CancelTappedCommand, _AcceptTappedCommand;
        private string _TermsContent = "";

        public AcceptTermsViewModel()
        {
            IsBusy = true;

            StartRetrievingContent("terms", (item) =>
            {
                // A null item still concatenates, leaving TermsContent as an empty styled div
                // rather than null.
                TermsContent = "<div style='color: rgba(0,0,0,0.87);'>" + item?.Content + "</div>";
            }, false);
            ShowNavigationBackButton = false;
        }

        public string TermsContent
        {
            get => _TermsContent;
            set => SetProperty(ref _TermsContent, value);
        }

        public bool Accepted
        {
            get => _Accepted;
            set
            {
                SetProperty(ref _Accepted, value);
                // Makes the done button re-read its can-execute rule (() => _Accepted). The
                // command is built lazily, so before its first access there is nothing to refresh.
                _DoneTappedCommand?.ChangeCanExecute();
                // Logs events such as "Accepted.Enabled" when value is true and
                // "Accepted.Disabled" when it is false.
                TrackUserInteractionEvent($"{nameof(Accepted)}.{(value ? "Enabled" : "Disabled")}");
            }
        }

        public string SignedInUsername { get; set; }

        public Command DoneTappedCommand
        {
            get
            {
                return _DoneTappedCommand ?? (_DoneTappedCommand = new Command(async () =>
                {
                    TrackUserInteractionEvent(nameof(DoneTappedCommand));
                    SingletonManager<AppPreferences>.Default.TermsAccepted = new Models.TermsAcceptedLogItem
                    {
                        AppVersionAccepted = Xamarin.Essentials.VersionTracking.CurrentVersion,
                        Username = SingletonManager<AppPreferences>.Default.TokenResponse.GetUsername(),
                        SignedInUsername = SignedInUsername
                    };

                    await Navigation.PushAsync(new RootTabbedView(false));

                    // Removing index 0 repeatedly leaves only the page just pushed, so Back cannot
                    // return to the terms page. For example, [SignIn, Terms, Root] becomes [Terms,
                    // Root] and then [Root].
                    while (Navigation.NavigationStack.Count > 1)
                    {
                        Navigation.RemovePage(Navigation.NavigationStack[0]);
                    }
                }, () => _Accepted));
            }
        }

        public Command CancelTappedCommand
        {
            get
            {
                return _CancelTappedCommand ?? (_CancelTappedCommand = new Command(async () =>
                {
                    TrackUserInteractionEvent(nameof(CancelTappedCommand));
                    await Navigation.PopAsync();

                }));
            }
        }

        public Command AcceptTappedCommand
        {
            get
            {
                return _AcceptTappedCommand ?? (_AcceptTappedCommand = new Command(() =>
                {
                    TrackUserInteractionEvent(nameof(AcceptTappedCommand));
                    // Goes through the property rather than the field, so the change notification,
                    // the done-command refresh and the tracking event all run.
                    Accepted = !Accepted;
                }));
            }
        }
    }
}
