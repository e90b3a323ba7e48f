/*
 * Shared base for the claim confirmation screens. It holds the header image, title, body text and
 * claim-line strings that derived view models fill in, and it exposes commands to start a new
 * claim, email the confirmation and open the claim lines. Emailing asks the derived class for
 * reference numbers through GetClaimConfirmationReferenceNumber, sends them to the claims API, and
 * is guarded by IsBusy so overlapping taps are dropped. The derived class decides where a
 * claim-lines tap goes through OnClaimLinesTapped. The Next button leaves the flow in a fixed
 * order: it sends the go-home message, pops the submit-claim stack to its root, then closes the
 * modal.
 */
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources.SubmitClaim;
using QuanoLin.Mobile.Views.SubmitClaim;
using SymeFen.Mobile.Core;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels.SubmitClaim
{
    public abstract class ClaimConfirmationBaseViewModel<T> : SubmitClaimViewModel<T> where T : SymeFen.Mobile.Core.ViewResources
    {
        private string _ConfirmationHeaderImage = "";
        public string ConfirmationHeaderImage
        {
            get => _ConfirmationHeaderImage;
            set => this.SetProperty(ref _ConfirmationHeaderImage, value, nameof(this.ConfirmationHeaderImage));
        }

        private string _ConfirmationTitle = "";
        public string ConfirmationTitle
        {
            get => _ConfirmationTitle;
            set => this.SetProperty(ref _ConfirmationTitle, value, nameof(this.ConfirmationTitle));
        }

        private string _ConfirmationText = "";
        public string ConfirmationText
        {
            get => _ConfirmationText;
            set => this.SetProperty(ref _ConfirmationText, value, nameof(this.ConfirmationText));
        }

        private string _ClaimLineText = "";
        public string ClaimLineText
        {
            get => _ClaimLineText;
            set => this.SetProperty(ref _ClaimLineText, value, nameof(this.ClaimLineText));
        }

        private string _ConfirmationFullText = "";
        public string ConfirmationFullText
        {
            get => _ConfirmationFullText;
            set
            {
                this.SetProperty(ref _ConfirmationFullText, value, nameof(this.ConfirmationFullText));
                // Visibility follows the text, so setting null or an empty string hides the
                // full-text block without a separate call.
                ConfirmationFullTextVisible = !String.IsNullOrEmpty(value);
            }
        }

        private bool _HideEmailClaim;
        public bool HideEmailClaim
        {
            get => _HideEmailClaim;
            set => this.SetProperty(ref _HideEmailClaim, value, nameof(this.HideEmailClaim));
        }

        private bool _ConfirmationFullTextVisible;
        public bool ConfirmationFullTextVisible
        {
            get => _ConfirmationFullTextVisible;
            // Uses the caller-name form of SetProperty, unlike the neighbouring setters, which
            // pass the property name explicitly.
            set => SetProperty(ref _ConfirmationFullTextVisible, value);
        }

        #region Commands

        private Command _NewClaimTappedCommand;
        public Command NewClaimTappedCommand
        {
            get
            {
                // Each command is built once and then cached, so bindings always get the same
                // instance.
                return _NewClaimTappedCommand ?? (_NewClaimTappedCommand = new Command(async () =>
                {
                    TrackUserInteractionEvent(nameof(NewClaimTappedCommand));

                    // Replacing the shared claim state drops the previous claim's selections, so
                    // the next flow starts from empty answers.
                    ApplicationState.SubmitNewClaimState = new SubmitNewClaimState();

                    // The modal is closed first, so the new claim flow starts from the page
                    // underneath it.
                    await Navigation.PopModalAsync();
                    await SubmitClaimTappedInternal();
                }));
            }
        }

        private Command _EmailClaimTappedCommand;
        public Command EmailClaimTappedCommand
        {
            get
            {
                return _EmailClaimTappedCommand ?? (_EmailClaimTappedCommand = new Command(() =>
                {
                    TrackUserInteractionEvent(nameof(EmailClaimTappedCommand));

                    this.OnEmailClaimTappedCommand();
                }));
            }
        }

        private Command _ClaimLinesTappedCommand;
        public Command ClaimLinesTappedCommand
        {
            get
            {
                return _ClaimLinesTappedCommand ?? (_ClaimLinesTappedCommand = new Command(async () =>
                {
                    TrackUserInteractionEvent(nameof(ClaimLinesTappedCommand));

                    await this.OnClaimLinesTapped();
                }));
            }
        }

        /// <summary>
        /// Derived classes choose the screen that lists the claim lines.
        /// </summary>
        internal abstract Task OnClaimLinesTapped();

        #endregion

        #region Constructor

        public ClaimConfirmationBaseViewModel()
        {
            NextButtonEnabled = true;
            // The email option is hidden by default, and a derived class must set HideEmailClaim
            // to false to show it.
            HideEmailClaim = true;
        }

        #endregion

        #region Event methods

        /// <summary>
        /// This is async void because it runs from a command and is also passed back to
        /// HandleApiException as the retry action, so it handles its own exceptions.
        /// </summary>
        private async void OnEmailClaimTappedCommand()
        {
            // A tap that arrives while a request is running is ignored instead of queued.
            if (this.IsNotBusy)
            {
                this.IsBusy = true;

                try
                {
                    // The list can be empty, for example when the derived class cannot parse an
                    // id, and it is sent as it is.
                    var ids = this.GetClaimConfirmationReferenceNumber();

                    await ApiServicesManager.Default.ClaimsApiService.RequestEmail(ids);

                    // The resource string is a format string, and the member's email fills its
                    // first placeholder.
                    await DisplayAlert("", String.Format(StringResources.GetNonPropertyField("EmailSuccess"), this.ApplicationState.MemberSummary.Email));
                }
                catch (ApiException e)
                {
                    // The method hands itself to the handler as the retry action, along with a
                    // callback that shows the API error's message.
                    this.HandleApiException(e, this.OnEmailClaimTappedCommand, async (ApiError error) =>
                    {
                        await this.DisplayAlert("Email Confirmation Error", $"Unable to email confirmation, please try again.\r\nError:{error.Message}");
                    });
                }
                catch (Exception e)
                {
                    await DisplayAlert("Error", $"Unknown Error.\r\nError:{e.Message}");

                    // Failures that are not API errors are shown to the user and also reported to
                    // App Center Crashes.
                    Microsoft.AppCenter.Crashes.Crashes.TrackError(e, null);
                }
                finally
                {
                    // The busy flag is cleared on every path, so a failed request does not block
                    // the next tap.
                    this.IsBusy = false;
                }

            }
        }

        #endregion

        #region Abstract Methods

        internal abstract List<int> GetClaimConfirmationReferenceNumber();

        /// <summary>
        /// Steps run in order: the home message is sent first, then the stack is popped without
        /// animation, then the modal is closed.
        /// </summary>
        protected override async Task NextButtonTappedInternal()
        {
            MessagingManager.SendGoToHomeFromClaims();
            await SubmitClaimNavigation.PopToRootAsync(false);
            await Navigation.PopModalAsync();
        }

        #endregion

    }
}
