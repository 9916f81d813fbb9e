/*
 * Formats a bound DateTime as year-month-day with 24-hour time for display; converting back is not
 * supported and throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Cyvirex.Converters
{
    public class Iso8601DateAndTimeConverter: IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            var iso8601DateAndTime = (DateTime)value;

            // The space after the format colon is copied literally, so the result starts with a
            // space.
            return String.Format("{0: yyyy-MM-dd HH:mm:ss}", iso8601DateAndTime);
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
