/*
 * Shows two carry-forward balance cards, previous and current, and animates whichever one is
 * selected into the centre. The selection is held in flags on the bound view model. A tap on the
 * dimmed card changes those flags and re-runs the layout animation. Layout also runs whenever the
 * control receives a real size.
 */
using System;
using System.Threading.Tasks;
using QuanoLin.Mobile.ViewModels.SubmitClaim.Hcsa;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim.Hcsa.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CarryForwardExpenseTotals : Grid
    {
        public CarryForwardExpenseTotals()
        {
            InitializeComponent();
            
            // Acts only when both periods exist and the current card is selected, so tapping the
            // already selected card does nothing.
            previous.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    if (ViewModel.TwoPeriodsAvailable && ViewModel.CurrentPeriodBalanceSelected)
                    {
                        ViewModel.PreviousPeriodBalanceSelected = true;
                        SetupTotalsLayout();
                    }
                })
            });
            // Mirror of the previous handler: acts only when the previous card is the selected
            // one.
            current.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    if (ViewModel.TwoPeriodsAvailable && ViewModel.PreviousPeriodBalanceSelected)
                    {
                        ViewModel.CurrentPeriodBalanceSelected = true;
                        SetupTotalsLayout();
                    }
                })
            });
        }

        /// <summary>
        /// Null when the BindingContext is not a CarryForwardExpenseViewModel.
        /// </summary>
        private CarryForwardExpenseViewModel ViewModel => BindingContext as CarryForwardExpenseViewModel;

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Xamarin.Forms reports -1 before a size is measured, so the animation waits for real
            // dimensions; every later resize runs it again.
            if (width == -1 || height == -1) return;

            SetupTotalsLayout();
        }

        private async void SetupTotalsLayout()
        {
            // With a single period nothing moves and the cards keep their XAML layout.
            if (ViewModel.TwoPeriodsAvailable)
            {
                if (ViewModel.CurrentPeriodBalanceSelected)
                {
                    // Centres the current card at full opacity and scale, and slides the previous
                    // card half past the left edge, faded to 0.5 and scaled to 0.8. With Width 400
                    // and card widths 300, the translations are -150 and 50, each over 250 ms.
                    await Task.WhenAll(
                        previous.TranslateTo(0 - (previous.Width / 2), previous.Y, 250),
                        previous.FadeTo(0.5, 250),
                        previous.ScaleTo(0.8, 250),
                        current.TranslateTo((Width / 2) - (current.Width / 2), current.Y, 250),
                        current.FadeTo(1, 250),
                        current.ScaleTo(1, 250)
                    );
                    RaiseChild(previous);
                }
                else
                {
                    // Reverse arrangement: the previous card is centred and the current card is
                    // pushed half past the right edge.
                    await Task.WhenAll(
                        previous.TranslateTo((Width / 2) - (previous.Width / 2), previous.Y, 250),
                        previous.FadeTo(1, 250),
                        previous.ScaleTo(1, 250),

                        current.TranslateTo(Width - (current.Width / 2), current.Y, 250),
                        current.FadeTo(0.5, 250),
                        current.ScaleTo(0.8, 250)
                    );
                    RaiseChild(current);
                }
            }
        }
    }
}
