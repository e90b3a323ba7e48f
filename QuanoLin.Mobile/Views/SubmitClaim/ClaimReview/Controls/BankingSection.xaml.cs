/*
 * A Grid for the claim review screen that becomes tappable when its BankingAvailable flag turns
 * true, taking the "tappableSection" dynamic style and running EditCommand on tap through
 * XamEffects. EditCommand is read only at that moment, so it must be bound before BankingAvailable
 * is set true.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.SubmitClaim.ClaimReview.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BankingSection : Grid
    {
        public static BindableProperty BankingAvailableProperty = BindableProperty.Create(
            nameof(BankingAvailable),
            typeof(bool),
            typeof(BankingSection),
            false,
            BindingMode.OneWay,
            propertyChanged: HandleBankingAvailablePropertyChanged);

        public static BindableProperty EditCommandProperty = BindableProperty.Create(
            nameof(EditCommand),
            typeof(Command),
            typeof(BankingSection),
            default(Command),
            BindingMode.OneWay);

        public BankingSection()
        {
            InitializeComponent();
        }

        private static void HandleBankingAvailablePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var bankingSection = (BankingSection)bindable;

            // Only a change to true does anything, and setting it back to false leaves the style
            // and tap in place.
            if ((bool)newValue)
            {
                bankingSection.SetDynamicResource(StyleProperty, "tappableSection");
                // This hands over the current EditCommand value, so a later change to EditCommand
                // does not reach the tap.
                XamEffects.Commands.SetTap(bankingSection, bankingSection.EditCommand);
            }
        }

        public Command EditCommand
        {
            get => (Command)GetValue(EditCommandProperty);
            set => SetValue(EditCommandProperty, value);
        }

        public bool BankingAvailable
        {
            get => (bool)GetValue(BankingAvailableProperty);
            set => SetValue(BankingAvailableProperty, value);
        }
    }
}
