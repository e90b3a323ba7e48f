/*
 * Shows the Hcsa title and amount on one row. Both values come by binding path from the inherited
 * BindingContext: StringResources.HcsaText and HcsaAmount. The row sits on the ViewSectionColor
 * background, and a tap runs Command with null when Command is set.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Views.Home.Controls
{
    public class HcsaAmountControl : ContentView
    {
        public static BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(HcsaAmountControl), default(ICommand));

        public HcsaAmountControl()
        {
            // StartAndExpand lets the title take the spare width, which pushes the bold amount to
            // the right edge.
            var title = new Label { HorizontalOptions = LayoutOptions.StartAndExpand };
            title.SetBinding(Label.TextProperty, "StringResources.HcsaText");

            var amount = new Label { HorizontalOptions = LayoutOptions.End, FontAttributes = FontAttributes.Bold };
            amount.SetBinding(Label.TextProperty, "HcsaAmount");

            // ViewSectionColor must exist in Application.Current.Resources as a Color when the
            // control is built. Otherwise the indexer throws for a missing key, or the cast fails.
            BackgroundColor = (Color)Application.Current.Resources["ViewSectionColor"];
            Content = new StackLayout { Orientation = StackOrientation.Horizontal, Padding = new Thickness(15, 10), Children = { title, amount } };
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => Command?.Execute(null)) });
        }

        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
    }
}
