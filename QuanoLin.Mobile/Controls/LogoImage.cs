/*
 * SVG image view that loads the embedded logo resource with a requested height of 96, filling
 * available space in both directions while AspectFit keeps the whole logo visible without
 * cropping.
 */
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using System;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Controls
{
    public class LogoImage : SvgCachedImage
    {        
        public LogoImage()
        {
            Initialize();
        }
        
        private void Initialize()
        {
            Source = new EmbeddedResourceImageSource(new Uri("resource://QuanoLin.Mobile.Images.logo.svg"));
            HeightRequest = 96;
            VerticalOptions = LayoutOptions.FillAndExpand;
            HorizontalOptions = LayoutOptions.FillAndExpand;
            Aspect = Aspect.AspectFit;
        }
    }
}
