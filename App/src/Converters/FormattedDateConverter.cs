/*
 * One-way binding converter that shows a date as month name, two-digit day and year; string.Format
 * uses the current culture, not the culture argument.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Converters
{
    public class FormattedDateConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Format("{0:MMMM dd, yyyy}", value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
