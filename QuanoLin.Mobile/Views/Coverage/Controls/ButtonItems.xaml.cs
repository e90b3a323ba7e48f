/*
 * Implements a four-tab strip (summary, benefits, HCSA, pension) whose tabs are XAML content views
 * with labels. Tapping a tab runs OnButtonTapped, which animates an underline into that tab's grid
 * column, recolors the old and new labels, runs the bound command and scrolls the tab into view.
 * The selectedButton field is the state shared across these calls; it starts on the summary tab
 * and changes only after a move completes. Bindable text and availability properties push their
 * values straight onto the matching label text or tab visibility.
 */
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.SymeFen;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Coverage.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ButtonItems : StackLayout
    {
        public static BindableProperty SummaryCommandProperty = BindableProperty.Create("SummaryCommand", typeof(Command), typeof(ButtonItems));
        public static BindableProperty PensionCommandProperty = BindableProperty.Create("PensionCommand", typeof(Command), typeof(ButtonItems));
        public static BindableProperty BenefitsCommandProperty = BindableProperty.Create("BenefitsCommand", typeof(Command), typeof(ButtonItems));
        public static BindableProperty HcsaCommandProperty = BindableProperty.Create("HcsaCommand", typeof(Command), typeof(ButtonItems));

        public static BindableProperty PensionTextProperty = BindableProperty.Create("PensionText", typeof(string), typeof(ButtonItems), propertyChanged: HandlePensionTextPropertyChanged);
        public static BindableProperty HcsaTextProperty = BindableProperty.Create("HcsaText", typeof(string), typeof(ButtonItems), propertyChanged: HandleHcsaTextPropertyChanged);
        public static BindableProperty BenefitsTextProperty = BindableProperty.Create("BenefitsText", typeof(string), typeof(ButtonItems), propertyChanged: HandleBenefitsTextPropertyChanged);
        public static BindableProperty SummaryTextProperty = BindableProperty.Create("SummaryText", typeof(string), typeof(ButtonItems), propertyChanged: HandleSummaryTextPropertyChanged);

        public static BindableProperty IsBenefitsAvailableProperty = BindableProperty.Create("IsBenefitsAvailable", typeof(bool), typeof(ButtonItems), true, propertyChanged: IsBenefitsAvailablePropertyChanged);
        public static BindableProperty IsPensionAvailableProperty = BindableProperty.Create("IsPensionAvailable", typeof(bool), typeof(ButtonItems), true, propertyChanged: IsPensionAvailablePropertyChanged);
        public static BindableProperty IsHCSAAvailableProperty = BindableProperty.Create("IsHCSAAvailable", typeof(bool), typeof(ButtonItems), true, propertyChanged: IsHCSAAvailablePropertyChanged);

        /// <summary>
        /// Currently highlighted tab, compared by reference in OnButtonTapped so that tapping the
        /// selected tab again does nothing.
        /// </summary>
        ContentView selectedButton;

        public ButtonItems()
        {
            InitializeComponent();
            // Each tap handler passes the tab's grid column index (0 summary, 1 benefits, 2 HCSA,
            // 3 pension), which becomes the underline's column in OnButtonTapped.
            XamEffects.Commands.SetTap(summaryButton, new Command(() => { OnButtonTapped(summaryButton, SummaryCommand, 0); }));
            XamEffects.Commands.SetTap(benefitsButton, new Command(() => { OnButtonTapped(benefitsButton, BenefitsCommand, 1); }));
            XamEffects.Commands.SetTap(hcsaButton, new Command(() => { OnButtonTapped(hcsaButton, HcsaCommand, 2); }));
            XamEffects.Commands.SetTap(pensionButton, new Command(() => { OnButtonTapped(pensionButton, PensionCommand, 3); }));

            selectedButton = summaryButton;
        }

        /// <summary>
        /// Moves the selection to the given tab: underline collapse, column change, underline
        /// regrow with label color fades, then command, selection update and scroll. The command
        /// runs only after the animations finish, and not at all if the tab was already selected.
        /// </summary>
        private async void OnButtonTapped(ContentView button, Command commandToExecute, int column)
        {
            // A height of -1 means the tab has not been laid out yet, so its size cannot drive the
            // animation.
            if (button.Height == -1)
            {
                // Schedules a retry after 250 ms on the main thread and returns at once; the retry
                // runs this same check, so it repeats every 250 ms until the tab has a real
                // height.
                await Task.Factory.StartNew(async () =>
                {
                    await Task.Delay(250);

                    Device.BeginInvokeOnMainThread(() => { OnButtonTapped(button, commandToExecute, column); });

                }).ConfigureAwait(false);

                return;
            }
            // Reselecting the current tab neither animates nor executes its command again.
            if (selectedButton == button)
                return;
            var previousSelectedLabel = selectedButton.Content as Label;
            var currentSelectedLabel = button.Content as Label;

            // The underline shrinks to zero width in place first, so the column change on the next
            // step is not seen as a jump.
            await Task.WhenAll(
                line.LayoutTo(new Rectangle(line.X, line.Y, 0, line.Height), 100)
                );

            Grid.SetColumn(line, column);

            // The grow, the fade of the previous label to the dimmer color and the fade of the new
            // label to white run together, each over 100 ms. The width comes from selectedButton,
            // which at this point still refers to the previously selected tab.
            await Task.WhenAll(
                line.LayoutTo(new Rectangle(line.X, line.Y, selectedButton.Width, line.Height), 100), 
                previousSelectedLabel.ColorTo(previousSelectedLabel.TextColor, Color.FromHex("#B8FFFFFF"), c => previousSelectedLabel.TextColor = c, 100),
                currentSelectedLabel.ColorTo(currentSelectedLabel.TextColor, Color.FromHex("#FFFFFFFF"), c => currentSelectedLabel.TextColor = c, 100)
                );

            // The command is optional; with no binding the tab still moves the underline and
            // changes selection.
            commandToExecute?.Execute(null);
            // Updated only after the animations, so a tap on another tab during them still sees
            // the old selection.
            selectedButton = button;
            // Scrolls the containing scroll view so the newly selected tab sits at its start edge.
            await scroll.ScrollToAsync(selectedButton, ScrollToPosition.Start, true);
        }

        /// <summary>
        /// Selects the HCSA tab in code through the same path as a tap, so HcsaCommand is executed
        /// as well.
        /// </summary>
        internal void SetHcsaSelected()
        {
            OnButtonTapped(hcsaButton, HcsaCommand, 2);
        }

        /// <summary>
        /// Same as SetHcsaSelected, for the pension tab at column 3.
        /// </summary>
        internal void SetPensionSelected() => OnButtonTapped(pensionButton, PensionCommand, 3);

        /// <summary>
        /// Availability properties default to true and only toggle the tab's visibility; they leave
        /// selectedButton and the underline unchanged even if the hidden tab is selected.
        /// </summary>
        private static void IsPensionAvailablePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ButtonItems)bindable;
            var isPensionAvailable = (bool)newValue;

            control.pensionButton.IsVisible = isPensionAvailable;
        }

        private static void IsBenefitsAvailablePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ButtonItems)bindable;
            var isBenefitsAvailable = (bool)newValue;

            control.benefitsButton.IsVisible = isBenefitsAvailable;
        }

        private static void IsHCSAAvailablePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ButtonItems)bindable;
            var isHcsaAvailable = (bool)newValue;

            control.hcsaButton.IsVisible = isHcsaAvailable;
        }

        /// <summary>
        /// Each text handler copies the new bound value directly onto its label; a null value
        /// clears the label text.
        /// </summary>
        private static void HandleSummaryTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ButtonItems)bindable;
            var summaryText = (string)newValue;

            control.summaryLabel.Text = summaryText;
        }

        private static void HandleBenefitsTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ButtonItems)bindable;
            var benefitsText = (string)newValue;

            control.benefitsLabel.Text = benefitsText;
        }

        private static void HandleHcsaTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ButtonItems)bindable;
            var hcsaText = (string)newValue;

            control.hcsaLabel.Text = hcsaText;
        }
        private static void HandlePensionTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (ButtonItems)bindable;
            var pensionText = (string)newValue;

            control.pensionLabel.Text = pensionText;
        }

        /// <summary>
        /// Wrappers over the bindable properties; setting any of them fires the matching change
        /// handler above.
        /// </summary>
        public string SummaryText
        {
            get => (string)GetValue(SummaryTextProperty);
            set => SetValue(SummaryTextProperty, value);
        }

        public string BenefitsText
        {
            get => (string)GetValue(BenefitsTextProperty);
            set => SetValue(BenefitsTextProperty, value);
        }

        public string HcsaText
        {
            get => (string)GetValue(HcsaTextProperty);
            set => SetValue(HcsaTextProperty, value);
        }

        public string PensionText
        {
            get => (string)GetValue(PensionTextProperty);
            set => SetValue(PensionTextProperty, value);
        }

        public bool IsHCSAAvailable
        {
            get => (bool)GetValue(IsHCSAAvailableProperty);
            set => SetValue(IsHCSAAvailableProperty, value);
        }

        public bool IsBenefitsAvailable
        {
            get => (bool)GetValue(IsBenefitsAvailableProperty);
            set => SetValue(IsBenefitsAvailableProperty, value);
        }

        public bool IsPensionAvailable
        {
            get => (bool)GetValue(IsPensionAvailableProperty);
            set => SetValue(IsPensionAvailableProperty, value);
        }

        /// <summary>
        /// Command properties are read at tap time rather than when the tap handlers are created,
        /// so rebinding a command later takes effect on the next tap.
        /// </summary>
        public Command PensionCommand
        {
            get { return (Command)GetValue(PensionCommandProperty); }
            set { SetValue(PensionCommandProperty, value); }
        }

        public Command HcsaCommand
        {
            get { return (Command)GetValue(HcsaCommandProperty); }
            set { SetValue(HcsaCommandProperty, value); }
        }

        public Command BenefitsCommand
        {
            get { return (Command)GetValue(BenefitsCommandProperty); }
            set { SetValue(BenefitsCommandProperty, value); }
        }
        public Command SummaryCommand
        {
            get { return (Command)GetValue(SummaryCommandProperty); }
            set { SetValue(SummaryCommandProperty, value); }
        }
    }
}
