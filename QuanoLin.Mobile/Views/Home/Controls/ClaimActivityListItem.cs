/*
 * Builds one claim activity row in code: a status icon, the text and a right chevron placed side
 * by side. Each child binds back to this control's own bindable properties, so a value set or
 * bound on the control flows into the matching view. A tap anywhere on the row runs Command with a
 * null parameter, and does nothing while Command is null. The colours default to black, and the
 * text and icon default to null.
 */
using System.Windows.Input;
using QuanoLin.Mobile.Controls;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Views.Home.Controls
{
    public class ClaimActivityListItem : ContentView
    {
        public static BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(ClaimActivityListItem), default(string));
        public static BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(ClaimActivityListItem), Color.Black);
        public static BindableProperty IconColorProperty = BindableProperty.Create(nameof(IconColor), typeof(Color), typeof(ClaimActivityListItem), Color.Black);
        public static BindableProperty StatusIconProperty = BindableProperty.Create(nameof(StatusIcon), typeof(string), typeof(ClaimActivityListItem), default(string));
        public static BindableProperty StatusIconFillColorProperty = BindableProperty.Create(nameof(StatusIconFillColor), typeof(Color), typeof(ClaimActivityListItem), Color.Black);
        public static BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ClaimActivityListItem), default(ICommand));

        public ClaimActivityListItem()
        {
            var statusIcon = new SvgImage { HeightRequest = 24, WidthRequest = 24, VerticalOptions = LayoutOptions.Center };
            // Using source: this makes the binding read this control's property instead of the
            // inherited BindingContext, so the row works under any BindingContext.
            statusIcon.SetBinding(SvgImage.SvgImagePathProperty, new Binding(nameof(StatusIcon), source: this));
            statusIcon.SetBinding(SvgImage.FillColorProperty, new Binding(nameof(StatusIconFillColor), source: this));

            var label = new Label { VerticalOptions = LayoutOptions.Center, HorizontalOptions = LayoutOptions.FillAndExpand };
            label.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));
            label.SetBinding(Label.TextColorProperty, new Binding(nameof(TextColor), source: this));

            // The chevron's image path is fixed; only its fill colour follows IconColor.
            var chevron = new SvgImage { HeightRequest = 24, WidthRequest = 24, SvgImagePath = "resource://QuanoLin.Mobile.Images.chevron_right.svg" };
            chevron.SetBinding(SvgImage.FillColorProperty, new Binding(nameof(IconColor), source: this));

            // Thickness(15, 10) gives 15 units of padding on the left and right and 10 on the top
            // and bottom.
            Content = new StackLayout { Orientation = StackOrientation.Horizontal, Padding = new Thickness(15, 10), Children = { statusIcon, label, chevron } };
            // The gesture's own command reads Command at tap time, so a Command set or bound after
            // construction is still used. It calls Execute with null and never consults
            // CanExecute.
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => Command?.Execute(null)) });
        }

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        public Color IconColor { get => (Color)GetValue(IconColorProperty); set => SetValue(IconColorProperty, value); }
        public string StatusIcon { get => (string)GetValue(StatusIconProperty); set => SetValue(StatusIconProperty, value); }
        public Color StatusIconFillColor { get => (Color)GetValue(StatusIconFillColorProperty); set => SetValue(StatusIconFillColorProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
    }
}
