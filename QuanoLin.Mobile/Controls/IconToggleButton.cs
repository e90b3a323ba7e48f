/*
 * Shows an SVG image that switches between an "on" and an "off" icon when tapped. A tap flips
 * IsOn, and the IsOn change handler sets Source to one of two image sources cached in fields. The
 * IconOn and IconOff handlers build those cached sources from URI strings. The IsOn handler only
 * reads them. FillColor recolors the SVG by registering a text substitution for its black fill
 * attribute.
 */
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using SymeFen.Mobile.Core;
using System;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Controls
{
    public class IconToggleButton : SvgCachedImage
    {
        private readonly TapGestureRecognizer _tap;
        private EmbeddedResourceImageSource _onImage;
        private EmbeddedResourceImageSource _offImage;

        public IconToggleButton()
        {
            Aspect = Aspect.AspectFill;

            _tap = new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    // Going through the IsOn setter raises HandleIsOnPropertyChanged, which swaps
                    // the image, and pushes the new state back to any two-way binding.
                    IsOn = !IsOn;
                })
            };

            GestureRecognizers.Add(_tap);

        }

        #region Bindable Properties

        #region IconOn

        public static BindableProperty IconOnProperty = BindableProperty.Create(
            "IconOn",
            typeof(string),
            typeof(IconToggleButton),
            default(string),
            propertyChanged: HandleIconOnPropertyChanged);

        private static void HandleIconOnPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var button = (IconToggleButton)bindable;
            var iconOn = (string)newValue;
            // The string must be an absolute URI, because the Uri(string) constructor rejects
            // relative ones. Since IsOn defaults to true, the on icon appears as soon as it is
            // set.
            button._onImage = new EmbeddedResourceImageSource(new Uri(iconOn));
            if (button.IsOn)
            {
                button.Source = button._onImage;
            }
        }

        public string IconOn
        {
            get { return (string)GetValue(IconOnProperty); }
            set { SetValue(IconOnProperty, value); }
        }

        #endregion

        #region IconOff

        public static BindableProperty IconOffProperty = BindableProperty.Create(
            "IconOff",
            typeof(string),
            typeof(IconToggleButton),
            default(string),
            propertyChanged: HandleIconOffPropertyChanged);

        private static void HandleIconOffPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var button = (IconToggleButton)bindable;
            var iconOff = (string)newValue;
            // Unlike the on handler, Source is not updated here, so a new off icon shows only the
            // next time IsOn becomes false.
            button._offImage = new EmbeddedResourceImageSource(new Uri(iconOff));
        }

        public string IconOff
        {
            get { return (string)GetValue(IconOffProperty); }
            set { SetValue(IconOffProperty, value); }
        }

        #endregion

        #region IsOn

        public static BindableProperty IsOnProperty = BindableProperty.Create(
            "IsOn",
            typeof(bool),
            typeof(IconToggleButton),
            true,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: HandleIsOnPropertyChanged);

        private static void HandleIsOnPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var button = (IconToggleButton)bindable;
            var isOn = (bool)newValue;

            if (isOn)
            {
                // The check is on the IconOn string, not the cached field. If no icon was ever
                // set, Source keeps whatever it already shows.
                if (!string.IsNullOrEmpty(button.IconOn))
                {
                    button.Source = button._onImage;
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(button.IconOff))
                {
                    button.Source = button._offImage;
                }
            }
        }

        public bool IsOn
        {
            get { return (bool)GetValue(IsOnProperty); }
            set { SetValue(IsOnProperty, value); }
        }

        #endregion

        #region FillColor

        public static BindableProperty FillColorProperty = BindableProperty.Create(
            "FillColor",
            typeof(Color),
            typeof(IconToggleButton),
            Color.Black,
            propertyChanged: HandleFillColorPropertyChanged);

        private static void HandleFillColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var button = (IconToggleButton)bindable;
            var fillColor = (Color)newValue;
            // The map is cleared first, so it only ever holds one substitution. Only the exact
            // text fill="#000000" in the SVG is rewritten to the new color's hex form.
            button.ReplaceStringMap.Clear();
            button.ReplaceStringMap.Add($"fill=\"#000000\"", $"fill=\"{fillColor.ToHex()}\"");
        }

        public Color FillColor
        {
            get { return (Color)GetValue(FillColorProperty); }
            set { SetValue(FillColorProperty, value); }
        }

        #endregion

        #endregion
    }
}
