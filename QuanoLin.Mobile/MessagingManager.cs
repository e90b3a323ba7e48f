/*
 * Thin wrapper over Xamarin.Forms MessagingCenter. Each Send method publishes a fixed message name
 * with this manager as sender. Listeners must therefore subscribe with MessagingManager as the
 * sender type, which the non-generic Subscribe does, and Unsubscribe has to use that same sender
 * type.
 */
using System;
using Xamarin.Forms;

namespace QuanoLin.Mobile
{
    public class MessagingManager
    {
        public void Subscribe(object subscriber, string message, Action<MessagingManager> callback)
        {
            Subscribe<MessagingManager>(subscriber, message, callback);
        }

        /// <summary>
        /// MessagingCenter matches on both the message text and the sender type.
        /// </summary>
        public void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback) where TSender : class
        {
            MessagingCenter.Subscribe(subscriber, message, callback);
        }

        public void Unsubscribe(object subscriber, string message)
        {
            Unsubscribe<MessagingManager>(subscriber, message);
        }

        public void Unsubscribe<TSender>(object subscriber, string message) where TSender : class
        {
            MessagingCenter.Unsubscribe<TSender>(subscriber, message);
        }

        /// <summary>
        /// Subscribers must use this exact text, here "loginComplete".
        /// </summary>
        public void SendLoginComplete() => MessagingCenter.Send(this, "loginComplete");

        public void SendLoginLoadingComplete() => MessagingCenter.Send(this, "loginLoadingComplete");

        public void SendLogoutRequest() => MessagingCenter.Send(this, "logoutRequested");

        public void SendMobileSummaryUpdated() => MessagingCenter.Send(this, "mobileSummaryChanged");

        public void SendPensionSummarySelected() => MessagingCenter.Send(this, "pensionSummarySelected");

        public void SendBenefitSummarySelected() => MessagingCenter.Send(this, "benefitSummarySelected");

        public void SendHCSASummarySelected() => MessagingCenter.Send(this, "hcsaSummarySelected");

        public void SendGoToHomeFromClaims() => MessagingCenter.Send(this, "gotohome");
    }
}
