/*
 * Provides the contact screen's tap commands. They call the phone number held in StringResources,
 * compose an email to a fixed address, open the FAQ list, and launch the platform map in driving
 * mode. Each command logs the interaction through TrackUserInteractionEvent before it acts.
 */
using System;
using QuanoLin.Mobile.ViewResources;

using Xamarin.Forms;
using QuanoLin.Mobile.Views.Settings;
using System.Collections.Generic;
using Xamarin.Essentials;

namespace QuanoLin.Mobile.ViewModels.Settings
{
    public class ContactUsViewModel : ViewModel<ContactUsViewResources>
    {
        private Command _CallNumberTappedCommand;
        private Command _EmailTappedCommand;
        private Command _FaqTappedCommand;
        private Command _AddressTappedCommand;

        #region Properties
        public string Email { get; set; }
        /// <summary>
        /// Fixed display text; it is not derived from the map coordinates used by
        /// AddressTappedCommand.
        /// </summary>
        public string Address => "100 Sample Street, Suite 200, Exampleton, ON A1A 1A1";

        #endregion

        #region Events

        /// <summary>
        /// Created lazily and cached so bindings reuse one Command instance; every command here
        /// follows the same pattern.
        /// </summary>
        public Command CallNumberTappedCommand => _CallNumberTappedCommand ?? (_CallNumberTappedCommand = new Command(() =>
        {
            TrackUserInteractionEvent(nameof(CallNumberTappedCommand));
            // Dials whatever StringResources.Phone holds at the moment the command runs.
            PhoneDialer.Open(StringResources.Phone);
        }));

        public Command EmailTappedCommand => _EmailTappedCommand ?? (_EmailTappedCommand = new Command(() =>
        {
            TrackUserInteractionEvent(nameof(EmailTappedCommand));
            // SendEmail is given a factory that builds a message with a single fixed recipient and
            // no subject or body.
            SendEmail(() => 
            {
                return new EmailMessage
                {
                    To = new List<string> { "contact@memberservice.example" }
                };
            });
        }));

        public Command FaqTappedCommand => _FaqTappedCommand ?? (_FaqTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent(nameof(FaqTappedCommand));
            await Navigation.PushAsync(new FaqItemsView());
        }));

        public Command AddressTappedCommand => _AddressTappedCommand ?? (_AddressTappedCommand = new Command(async () =>
        {
            TrackUserInteractionEvent(nameof(AddressTappedCommand));

            // Map.OpenAsync takes latitude, then longitude; the pin gets the given name and the
            // map opens in driving navigation mode.
            await Map.OpenAsync(43.4127291, -79.7236278, new MapLaunchOptions
            {
                Name = "Plan Member Service Centre",
                NavigationMode = NavigationMode.Driving
            });
        }));
        #endregion

        internal static void SetIfNotEmpty(Func<string> func, Action<string> action)
        {
            var value = func();
            if (!string.IsNullOrEmpty(value))
            {
                action(value);
            }
        }

        private void SetPhone(string value)
        {
            StringResources.Phone = value;
        }

        private void SetDays(string value)
        {
            StringResources.Days = value;
            StringResources.Time = "";
        }
    }
}
