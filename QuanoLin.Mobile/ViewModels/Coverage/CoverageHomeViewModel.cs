/*
 * Drives the tab header of the coverage home screen. The constructor copies the member's pension,
 * benefits and HCSA availability from ApplicationState once. Four visibility flags act as one
 * selection: the member summary section is visible at start, and each tab command makes its own
 * section the only visible one. Switching to the pension, benefits or HCSA tab also sends a
 * message through MessagingManager so that tab's content can load. Tapping the tab that is already
 * shown does nothing.
 */
using Microsoft.AppCenter.Analytics;
using QuanoLin.Mobile.Models;
using QuanoLin.Mobile.ViewResources;
using Xamarin.Forms;

namespace QuanoLin.Mobile.ViewModels.Coverage
{
    public class CoverageHomeViewModel : ViewModel<CoverageHomeViewResources>
    {
        private bool _IsPensionAvailable;
        private bool _IsBenefitsAvailable;
        private bool _IsHCSAAvailable;
        private bool _PensionVisible;
        private bool _BenefitsVisible;
        private bool _HcsaVisible;

        public CoverageHomeViewModel()
        {
            IsHCSAAvailable = this.ApplicationState.MemberSummary.IsHCSAAvailable;
            IsBenefitsAvailable = this.ApplicationState.MemberSummary.IsBenefitsAvailable;
            IsPensionAvailable = this.ApplicationState.MemberSummary.IsPensionAvailable;
        }

        /// <summary>
        /// Computed from the three availability flags. No change notification for it is raised in
        /// this class, so it is read as of binding time.
        /// </summary>
        public bool ShowTopTabs => IsBenefitsAvailable || IsHCSAAvailable || IsPensionAvailable;
        public bool IsPensionAvailable
        {
            get => _IsPensionAvailable;
            set => SetProperty(ref _IsPensionAvailable, value);
        }
        public bool IsBenefitsAvailable
        {
            get => _IsBenefitsAvailable;
            set => SetProperty(ref _IsBenefitsAvailable, value);
        }
        public bool IsHCSAAvailable
        {
            get => _IsHCSAAvailable;
            set => SetProperty(ref _IsHCSAAvailable, value);
        }

        /// <summary>
        /// True at start, so the member summary section is the one shown before any tab is tapped.
        /// </summary>
        private bool _MemberSummaryVisible = true;
        public bool MemberSummaryVisible
        {
            get => _MemberSummaryVisible;
            set => SetProperty(ref _MemberSummaryVisible, value);
        }

        public bool PensionVisible
        {
            get => _PensionVisible;
            set => SetProperty(ref _PensionVisible, value);
        }
        public bool BenefitsVisible
        {
            get => _BenefitsVisible;
            set => SetProperty(ref _BenefitsVisible, value);
        }
        public bool HcsaVisible
        {
            get => _HcsaVisible;
            set => SetProperty(ref _HcsaVisible, value);
        }

        private Command _pensionTapped;
        public Command PensionTapped
        {
            get
            {
                return _pensionTapped ?? (_pensionTapped = new Command(() =>
                {
                    TrackUserInteractionEvent("PensionTapped");

                    // The guard skips both the flag reset and the message when pension is already
                    // shown, so repeated taps do not trigger reloads.
                    if (!PensionVisible)
                    {
                        MemberSummaryVisible = false;
                        BenefitsVisible = false;
                        HcsaVisible = false;
                        PensionVisible = true;

                        MessagingManager.SendPensionSummarySelected();
                    }
                }));
            }
        }
        private Command _memberSummaryTapped;
        public Command MemberSummaryTapped
        {
            get
            {
                return _memberSummaryTapped ?? (_memberSummaryTapped = new Command(() =>
                {
                    TrackUserInteractionEvent("MemberSummaryTapped");
                    // Unlike the other three tabs, returning to the member summary sends no
                    // message.
                    if (!MemberSummaryVisible)
                    {
                        MemberSummaryVisible = true;
                        BenefitsVisible = false;
                        HcsaVisible = false;
                        PensionVisible = false;
                    }
                }));
            }
        }

        private Command _benefitsTapped;
        public Command BenefitsTapped
        {
            get
            {
                return _benefitsTapped ?? (_benefitsTapped = new Command(() =>
                {
                    TrackUserInteractionEvent("BenefitsTapped");
                    // Only a switch into the benefits tab sends the benefit summary message.
                    // BenefitsViewModel listens for a message of that name and reloads when it
                    // arrives.
                    if (!BenefitsVisible)
                    {
                        MemberSummaryVisible = false;
                        BenefitsVisible = true;
                        HcsaVisible = false;
                        PensionVisible = false;

                        MessagingManager.SendBenefitSummarySelected();
                    }
                }));
            }
        }

        private Command _hcsaTapped;
        public Command HCSATapped
        {
            get
            {
                return _hcsaTapped ?? (_hcsaTapped = new Command(() =>
                {
                    TrackUserInteractionEvent("HCSATapped");
                    // Sets the same four flags as the other tabs so that exactly one section ends
                    // up visible.
                    if (!HcsaVisible)
                    {
                        MemberSummaryVisible = false;
                        BenefitsVisible = false;
                        HcsaVisible = true;
                        PensionVisible = false;

                        MessagingManager.SendHCSASummarySelected();
                    }
                }));
            }
        }
    }
}
