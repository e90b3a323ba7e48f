/*
 * One-way binding converter that formats a value's string form through the ToCurrency extension
 * with an argument of 2. The value must be non-null because ToString is called on it.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace QuanoLin.Mobile.Converters
{
    public class PrinelorStringToCurrencyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.ToString().ToCurrency(2);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
