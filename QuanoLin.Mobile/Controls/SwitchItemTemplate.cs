/*
 * Row with a label and a switch whose Text and IsToggled properties are mirrored onto those inner
 * controls. IsToggled stays in step both ways: setting the property flips the switch, and the user
 * flipping the switch writes back to the property.
 */
using Xamarin.Forms;

namespace QuanoLin.Mobile.Controls
{
    public class SwitchItemTemplate : ContentView
    {
        public static BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(SwitchItemTemplate), null,
            propertyChanged: (b, o, n) => ((SwitchItemTemplate)b)._label.Text = (string)n);

        /// <summary>
        /// Binds two-way by default, so the user's toggling reaches the bound source without an
        /// explicit mode.
        /// </summary>
        public static BindableProperty IsToggledProperty = BindableProperty.Create(nameof(IsToggled), typeof(bool), typeof(SwitchItemTemplate), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((SwitchItemTemplate)b)._switch.IsToggled = (bool)n);

        /// <summary>
        /// Reads ListItemTextColor from the application resources when the control is built, so
        /// that key must exist by then.
        /// </summary>
        private readonly Label _label = new Label
        {
            FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
            TextColor = (Color)Application.Current.Resources["ListItemTextColor"],
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            VerticalTextAlignment = TextAlignment.Center
        };

        private readonly Switch _switch = new Switch { VerticalOptions = LayoutOptions.Center };

        public SwitchItemTemplate()
        {
            // The two-way loop ends because assigning an equal value does not raise a change
            // again.
            _switch.Toggled += (s, e) => IsToggled = e.Value;
            Content = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0, Margin = new Thickness(15, 5), Children = { _label, _switch } };
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public bool IsToggled
        {
            get { return (bool)GetValue(IsToggledProperty); }
            set { SetValue(IsToggledProperty, value); }
        }
    }
}
