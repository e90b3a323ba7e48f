/*
 * Photo view that picks one embedded personalization image per process and advances a stored
 * counter so the next launch shows the following image, with AspectFill covering the area and
 * cropping as needed.
 */
using FFImageLoading.Forms;
using SymeFen.Mobile.Core.Manager;
using System;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Controls
{
    public class PersonalizationImage : CachedImage
    {
        static int _id = -1;

        public PersonalizationImage()
        {
            // The static -1 marker means only the first construction reads preferences; for
            // example, last id 3 with 3 total shows p3 now and stores 1.
            if (_id == -1)
            {
                _id = AppPreferences.Default.LastPersonalizationId;
                if (_id + 1 > AppSettings.TotalPersonalizationImages)
                {
                    AppPreferences.Default.LastPersonalizationId = 1;
                }
                else
                {
                    AppPreferences.Default.LastPersonalizationId = _id + 1;
                }
            }

            Initialize();
        }

        private void Initialize()
        {   
            Source = new EmbeddedResourceImageSource(new Uri($"resource://QuanoLin.Mobile.Images.personalization.p{_id}.jpg"));
            VerticalOptions = LayoutOptions.FillAndExpand;
            HorizontalOptions = LayoutOptions.FillAndExpand;
            Aspect = Aspect.AspectFill;
        }
    }
}
