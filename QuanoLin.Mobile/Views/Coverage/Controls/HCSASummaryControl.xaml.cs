/*
 * Shows a spending summary: an HCSAChartControl gauge plus two legend rows for the available and
 * spent amounts, all filled from the HCSASummaryObservable property. The constructor sets fixed
 * font sizes and colors on the amount labels. OnNewData runs whenever a different object is
 * assigned to the property and rebuilds the chart values and legend text from it, using colors
 * from the application resources.
 */
using QuanoLin.Mobile.Models;
using System;
using Xamarin.Forms;
using Xamarin.Forms.SymeFen;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Coverage.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class HCSASummaryControl : ContentView
	{
        public static BindableProperty HCSASummaryObservableProperty = BindableProperty.Create(
            "HCSASummaryObservable",
            typeof(HCSASummaryObservable),
            typeof(HCSASummaryControl),
            null,
            defaultValueCreator: null,
            propertyChanged: (b, o, n) => { ((HCSASummaryControl)b).OnNewData(); });

        public HCSASummaryControl ()
		{
			InitializeComponent ();

            double namedLabelSize = Device.GetNamedSize(this.IsAndroid() ? NamedSize.Large : NamedSize.Default, typeof(Label));
            Color primaryTextColor = (Color)Application.Current.Resources["PrimaryTextColor"];

            availableAmount.FontSize = namedLabelSize;
            availableAmount.TextColor = primaryTextColor;

            spentAmount.FontSize = namedLabelSize;
            spentAmount.TextColor = primaryTextColor;
        }

        void OnNewData()
        {
            // A null value, including clearing the property, leaves the previous chart and text in
            // place.
            if (HCSASummaryObservable == null) return;

            // These resource keys must exist and hold Colors, or the lookup or the cast throws.
            var availableColor = (Color)Application.Current.Resources["BarGraphAvailableColor"];
            var spentColor = (Color)Application.Current.Resources["BarGraphUsedColor"];

            var textColor = (Color)Application.Current.Resources["DarkTextColor"];

            double detailTextSize = Device.GetNamedSize(this.IsAndroid() ? NamedSize.Default : NamedSize.Small, typeof(Label));
            double smallTextSize = Device.GetNamedSize(NamedSize.Large, typeof(Label));

            // Chart
            chart.PercentageUsed = HCSASummaryObservable.PercentageSpent;
            // The chart clamps PercentageSpent to 0..100 itself and repaints on each of these
            // assignments, so the colors can be set after the value.
            chart.UsedColor = spentColor;
            chart.RemainColor = availableColor;

            // Available
            availableText.FormattedText = new FormattedString();
            // FormattedText was just replaced, so each row holds exactly one colored bullet and
            // one text span even when new data arrives repeatedly.
            availableText.FormattedText.Spans.Add(new Span { Text = " • ", TextColor = availableColor, FontSize = smallTextSize });
            availableText.FormattedText.Spans.Add(new Span { Text = HCSASummaryObservable.AvailableText, TextColor = textColor, FontSize = detailTextSize });
            availableAmount.Text = HCSASummaryObservable.AvailableAmount;

            // Spent
            spentText.FormattedText = new FormattedString();
            spentText.FormattedText.Spans.Add(new Span { Text = " • ", TextColor = spentColor, FontSize = smallTextSize });
            spentText.FormattedText.Spans.Add(new Span { Text = HCSASummaryObservable.SpentText, TextColor = textColor, FontSize = detailTextSize });
            spentAmount.Text = HCSASummaryObservable.SpentAmount;
        }

        public HCSASummaryObservable HCSASummaryObservable
        {
            get { return (HCSASummaryObservable)GetValue(HCSASummaryObservableProperty); }
            set { SetValue(HCSASummaryObservableProperty, value); }
        }
    }
}
