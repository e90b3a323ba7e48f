/*
 * Turns a bound list of FAQ images into an image source for its first entry. It strips a PNG
 * data-URI prefix and decodes the Base64 remainder; any other input, or any decoding failure,
 * yields null.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using QuanoLin.Data.Models;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Converters
{
    public class Base64FaqImageCollectionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Requires a non-empty generic list. Arrays implement IList but are not generic types,
            // so they return null.
            if (value is IList && value.GetType().IsGenericType && (value as IList).Count > 0)
            {
                try
                {
                    var firstItem = (value as IList)[0] as FaqImage;
                    if (firstItem is object)
                    {
                        // A null ImageData or invalid Base64 throws here, and the catch turns that
                        // into a null image.
                        var imageData = System.Convert.FromBase64String(firstItem.ImageData.Replace("data:image/png;base64,", ""));
                        // The bytes are decoded once, and the factory wraps them in a fresh stream
                        // each time the image loads.
                        return ImageSource.FromStream(() => new MemoryStream(imageData));
                    }
                }
                catch
                {
                    return null;
                }
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way converter; binding back from the image is not supported.
            throw new NotImplementedException();
        }
    }
}
