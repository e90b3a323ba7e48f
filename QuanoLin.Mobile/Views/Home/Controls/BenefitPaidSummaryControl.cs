/*
 * Draws a benefit-paid summary panel entirely in code. Any of its seven bindable properties
 * rebuilds the whole content through Render when it changes, so setting them one by one rebuilds
 * it once per change. With no summary or no items, the panel shows the heading and two empty-state
 * texts. Otherwise it shows the period line, the total, a chart and a horizontally scrolling row
 * in which each item button is followed by its amount. The buttons and the chart share selection
 * state through a callback.
 */
using System.Linq;
using QuanoLin.Data.Models;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Views.Home.Controls
{
    public class BenefitPaidSummaryControl : ContentView
    {
        public static BindableProperty BenefitPaidSummaryProperty = Create(nameof(BenefitPaidSummary), typeof(BenefitPaidSummary));
        public static BindableProperty BenefitPaidTextProperty = Create(nameof(BenefitPaidText), typeof(string));
        public static BindableProperty BenefitPeriodTitleProperty = Create(nameof(BenefitPeriodTitle), typeof(string));
        public static BindableProperty BenefitTotalPaidTextProperty = Create(nameof(BenefitTotalPaidText), typeof(string));
        public static BindableProperty BenefitPaidEmptyTextProperty = Create(nameof(BenefitPaidEmptyText), typeof(string));
        public static BindableProperty BenefitPaidEmptyText2Property = Create(nameof(BenefitPaidEmptyText2), typeof(string));
        public static BindableProperty ToTextProperty = Create(nameof(ToText), typeof(string));

        /// <summary>
        /// Every property is created here, so a change to any of them, including one that arrives
        /// through a binding, calls Render on the control that changed. Xamarin.Forms raises
        /// propertyChanged only when the new value differs from the old, so setting the same value
        /// again does not rebuild.
        /// </summary>
        private static BindableProperty Create(string name, System.Type type)
        {
            return BindableProperty.Create(name, type, typeof(BenefitPaidSummaryControl), propertyChanged: (b, o, n) => ((BenefitPaidSummaryControl)b).Render());
        }

        public BenefitPaidSummary BenefitPaidSummary { get => (BenefitPaidSummary)GetValue(BenefitPaidSummaryProperty); set => SetValue(BenefitPaidSummaryProperty, value); }
        public string BenefitPaidText { get => (string)GetValue(BenefitPaidTextProperty); set => SetValue(BenefitPaidTextProperty, value); }
        public string BenefitPeriodTitle { get => (string)GetValue(BenefitPeriodTitleProperty); set => SetValue(BenefitPeriodTitleProperty, value); }
        public string BenefitTotalPaidText { get => (string)GetValue(BenefitTotalPaidTextProperty); set => SetValue(BenefitTotalPaidTextProperty, value); }
        public string BenefitPaidEmptyText { get => (string)GetValue(BenefitPaidEmptyTextProperty); set => SetValue(BenefitPaidEmptyTextProperty, value); }
        public string BenefitPaidEmptyText2 { get => (string)GetValue(BenefitPaidEmptyText2Property); set => SetValue(BenefitPaidEmptyText2Property, value); }
        public string ToText { get => (string)GetValue(ToTextProperty); set => SetValue(ToTextProperty, value); }

        /// <summary>
        /// Rebuilds the content from the current values without changing any property. The chart
        /// and buttons are created afresh, so a selection made on the old buttons does not carry
        /// over.
        /// </summary>
        public void HackToRelayoutLabel()
        {
            Render();
        }

        private void Render()
        {
            var summary = BenefitPaidSummary;
            var root = new StackLayout { Padding = new Thickness(15, 10), Children = { new Label { Text = BenefitPaidText, FontAttributes = FontAttributes.Bold } } };

            // A null summary and an empty Items list both give the empty state. Items itself must
            // not be null, because Any() throws on a null source.
            if (summary == null || !summary.Items.Any())
            {
                root.Children.Add(new Label { Text = BenefitPaidEmptyText });
                root.Children.Add(new Label { Text = BenefitPaidEmptyText2 });
            }
            else
            {
                // Joins the title, start date, ToText and end date with single spaces. For
                // example, with BenefitPeriodTitle "Period" and ToText "to", the result is "Period
                // <start> to <end>". A null text becomes an empty string and leaves a double
                // space.
                root.Children.Add(new Label { Text = $"{BenefitPeriodTitle} {summary.PeriodStartDate.DateTime.ToDateTimeString()} {ToText} {summary.PeriodEndDate.DateTime.ToDateTimeString()}" });
                root.Children.Add(new Label { Text = $"{BenefitTotalPaidText} {summary.TotalPaid.ToCurrency()}" });

                var chart = new BenefitPaidChartControl { BenefitPaidItems = summary.Items, HeightRequest = 150 };
                var buttons = new StackLayout { Orientation = StackOrientation.Horizontal };
                foreach (var item in summary.Items)
                {
                    // The callback receives the button that raised it. The other buttons are
                    // deselected, and the chart follows that button's own Selected value: the
                    // button's item when it is selected, and null otherwise.
                    buttons.Children.Add(new BenefitPaidItemButtonControl(item, button =>
                    {
                        // OfType skips the amount labels that share the row with the buttons.
                        foreach (var other in buttons.Children.OfType<BenefitPaidItemButtonControl>().Where(t => t != button))
                        {
                            other.Selected = false;
                        }
                        chart.SelectedItem = button.Selected ? button.Item : null;
                    }));
                    buttons.Children.Add(new Label { Text = item.TotalPaidAmount.ToCurrency() });
                }
                root.Children.Add(chart);
                root.Children.Add(new ScrollView { Orientation = ScrollOrientation.Horizontal, Content = buttons });
            }

            // Replacing Content drops the previous tree, including the old chart and the button
            // callbacks that pointed at it.
            Content = root;
        }
    }
}
