using QuanoLin.Mobile.Controls;
using QuanoLin.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Views.Claims
{
#if LEFT_OUT_COPY // the attribute stands on another piece of this partial class
    [XamlCompilation(XamlCompilationOptions.Compile)]
#endif
    public partial class ClaimDetailsView : ClaimDetailsViewXaml
    {
        private object LoadClaimItemTemplate()
        {
            var grid = new Grid
            {
                RowSpacing = 0,
                BackgroundColor = (Color)FindResource("WindowColorLight")
            };
            for (int i = 0; i < 7; i++)
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var statusLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(10)
            };
            Grid.SetRow(statusLayout, 1);
            Grid.SetColumn(statusLayout, 0);
            Grid.SetColumnSpan(statusLayout, 2);

            var statusIcon = new SvgImage
            {
                StyleId = "statusIcon",
                Margin = new Thickness(5, 0, 15, 0),
                HeightRequest = 20,
                WidthRequest = 20,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Start
            };
            statusIcon.SetBinding(SvgImage.FillColorProperty, "StatusColor");
            statusIcon.SetBinding(SvgImage.SvgImagePathProperty, "StatusImage");
            statusLayout.Children.Add(statusIcon);

            var statusLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                TextColor = (Color)FindResource("DarkTextColor"),
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center
            };
            statusLabel.SetBinding(Label.TextProperty, "Status");
            statusLayout.Children.Add(statusLabel);
            grid.Children.Add(statusLayout);

            var toDateTime = (IValueConverter)FindResource("toDateTime");
            AddDetailRow(grid, 2, "ServiceDescriptionText", "ServiceDescription", null);
            AddDetailRow(grid, 3, "ProcessDateText", "ProcessDate", toDateTime);
            AddDetailRow(grid, 4, "ServiceDateText", "ServiceDate", toDateTime);
            AddDetailRow(grid, 5, "SubmittedAmountText", "SubmittedAmount", null);
            AddDetailRow(grid, 6, "PaidAmountText", "PaidAmount", null);
            AddDetailRow(grid, 7, "ClaimTypeText", "ClaimType", null);

            var frame = new Frame
            {
                Padding = new Thickness(0),
                Margin = new Thickness(0),
                CornerRadius = 0,
                HasShadow = Device.RuntimePlatform == Device.Android,
                Content = grid
            };

            var container = new ContentView
            {
                Padding = new Thickness(0, 5, 0, 5),
                Content = frame
            };

            return new ViewCell { View = container };
        }

        private void AddDetailRow(Grid grid, int row, string labelPath, string valuePath, IValueConverter converter)
        {
            var label = new Label { Style = (Style)FindResource("label") };
            Grid.SetRow(label, row);
            Grid.SetColumn(label, 0);
            label.SetBinding(Label.TextProperty, labelPath);
            grid.Children.Add(label);

            var value = new Label { Style = (Style)FindResource("value") };
            Grid.SetRow(value, row);
            Grid.SetColumn(value, 1);
            value.SetBinding(Label.TextProperty, new Binding(valuePath, converter: converter));
            grid.Children.Add(value);
        }

        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            return null;
        }
    }
}
