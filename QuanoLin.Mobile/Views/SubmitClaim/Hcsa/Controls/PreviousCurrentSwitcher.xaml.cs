/*
 * Provides a two-option switcher between previous and current claims that shows which option is
 * selected by animating indicators and label colors, then tells the bound view model about the
 * tap. Each tap handler reads colors from the application resources and reaches the view model
 * through the BindingContext.
 */
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.SymeFen;
using Xamarin.Forms.Xaml;
using XamEffects;

namespace QuanoLin.Mobile.Views.SubmitClaim.Hcsa.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PreviousCurrentSwitcher : Grid    {
        public PreviousCurrentSwitcher() {
            InitializeComponent();

            // Tapping previous fades its indicator in and the other out, while the labels swap to
            // primary and dark text colors; all four 250 ms animations run together.
            Commands.SetTap(previous, new Command(async () => {
                await Task.WhenAll(
                    indicatorPrevious.FadeTo(1, 250),
                    indicatorCurrent.FadeTo(0, 250),

                    previousLabel.ColorTo(previousLabel.TextColor, (Color)Application.Current.Resources["PrimaryColor"], (c) => previousLabel.TextColor = c, 250),
                    currentLabel.ColorTo(currentLabel.TextColor, (Color)Application.Current.Resources["DarkTextColor"], (c) => currentLabel.TextColor = c, 250));

                // The command runs only after Task.WhenAll completes, so the view model is
                // notified once the animations end.
                ViewModel.PreviousClaimsTappedCommand.Execute(null);
            }));

            // Mirrors the previous handler with the opacity and color targets reversed.
            Commands.SetTap(current, new Command(async () => {
                await Task.WhenAll(
                    indicatorPrevious.FadeTo(0, 250),
                    indicatorCurrent.FadeTo(1, 250),

                    previousLabel.ColorTo(previousLabel.TextColor, (Color)Application.Current.Resources["DarkTextColor"], (c) => previousLabel.TextColor = c, 250),
                    currentLabel.ColorTo(currentLabel.TextColor, (Color)Application.Current.Resources["PrimaryColor"], (c) => currentLabel.TextColor = c, 250));

                ViewModel.CurrentClaimsTappedCommand.Execute(null);
            }));
        }

        Mobile.ViewModels.SubmitClaim.Hcsa.CarryForwardBalanceViewModel ViewModel {
            // The as cast gives null when BindingContext holds any other type.
            get => BindingContext as Mobile.ViewModels.SubmitClaim.Hcsa.CarryForwardBalanceViewModel;
        }
    }
}
