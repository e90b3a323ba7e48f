/*
 * Converts a bound value's string form through the ToDateTime extension in both directions, so
 * ConvertBack repeats the same parsing. A null value throws on ToString.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Converters
{
    class PrinelorStringToDateTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.ToString().ToDateTime();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.ToString().ToDateTime();
        }
    }
}
