/*
 * SVG image control built on FFImageLoading's cached SVG image. It loads its picture from an
 * embedded resource URI and recolours it by rewriting the black fill in the SVG text.
 */
using System;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Controls
{
    public class SvgImage : SvgCachedImage
    {
        public static BindableProperty SvgImagePathProperty = BindableProperty.Create(
            "SvgImagePath",
            typeof(string),
            typeof(SvgImage),
            default(string),
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var path = (string)newValue;
                ((SvgImage)bindable).Source = string.IsNullOrEmpty(path) ? null : new EmbeddedResourceImageSource(new Uri(path));
            });

        public string SvgImagePath
        {
            get { return (string)GetValue(SvgImagePathProperty); }
            set { SetValue(SvgImagePathProperty, value); }
        }

        public static BindableProperty FillColorProperty = BindableProperty.Create(
            "FillColor",
            typeof(Color),
            typeof(SvgImage),
            Color.Black,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                var image = (SvgImage)bindable;
                // Clearing first keeps a single replacement, so only the latest colour applies.
                // Only the exact text fill="#000000" is rewritten, and other fills keep their
                // colour.
                image.ReplaceStringMap.Clear();
                image.ReplaceStringMap.Add($"fill=\"#000000\"", $"fill=\"{((Color)newValue).ToHex()}\"");
            });

        public Color FillColor
        {
            get { return (Color)GetValue(FillColorProperty); }
            set { SetValue(FillColorProperty, value); }
        }
    }
}
