/*
 * A list cell with a label and a switch, kept in step through the bindable Text and IsToggled
 * properties. Property callbacks push new values into the label and the switch. The tap and toggle
 * handlers write back to IsToggled, which binds two-way, so a bound source sees the change.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuanoLin.Mobile.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SwitchViewCell : ViewCell
    {
        public static BindableProperty TextProperty = BindableProperty.Create(
            "Text",
            typeof(string),
            typeof(SwitchViewCell),
            null,
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ((SwitchViewCell)bindable).label.Text = (string)newValue;
            });

        /// <summary>
        /// Setting IsToggled moves the switch, and the switch's Toggled handler writes the same
        /// value back. The loop ends there, because SetValue with an unchanged value raises no
        /// propertyChanged.
        /// </summary>
        public static BindableProperty IsToggledProperty = BindableProperty.Create(
            "IsToggled",
            typeof(bool),
            typeof(SwitchViewCell),
            false,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ((SwitchViewCell)bindable).switchElement.IsToggled = (bool)newValue;
            });

        public SwitchViewCell()
        {
            InitializeComponent();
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

        /// <summary>
        /// A tap on the cell flips the value, and the property callback then moves the switch.
        /// </summary>
        void ViewCell_Tapped(object sender, EventArgs e)
        {
            IsToggled = !IsToggled;
        }

        void SwitchElement_Toggled(object sender, ToggledEventArgs e)
        {
            IsToggled = e.Value;
        }
    }
}
