/*
 * Shows a pension contribution title above its bold value, both bound by path on the inherited
 * BindingContext: StringResources.TotalPensionContributionText and TotalPensionContribution. The
 * control uses the ViewSectionColor background, and a tap runs Command with null when Command is
 * set.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Views.Home.Controls
{
    public class PensionSummaryControl : ContentView
    {
        public static BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(PensionSummaryControl), default(ICommand));

        public PensionSummaryControl()
        {
            var title = new Label();
            title.SetBinding(Label.TextProperty, "StringResources.TotalPensionContributionText");

            var contribution = new Label { FontAttributes = FontAttributes.Bold };
            contribution.SetBinding(Label.TextProperty, "TotalPensionContribution");

            // As in HcsaAmountControl, ViewSectionColor must be a Color in the application
            // resources at construction, or this line throws.
            BackgroundColor = (Color)Application.Current.Resources["ViewSectionColor"];
            Content = new StackLayout { Padding = new Thickness(15, 10), Children = { title, contribution } };
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => Command?.Execute(null)) });
        }

        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
    }
}
