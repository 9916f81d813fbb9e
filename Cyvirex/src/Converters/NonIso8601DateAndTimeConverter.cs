/*
 * Formats a bound DateTime as month/day/year with 12-hour time and an AM/PM designator;
 * ConvertBack throws.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Cyvirex.Converters
{
    public class NonIso8601DateAndTimeConverter: IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            var nonIso8601DateAndTime = (DateTime)value;

            // The '/' and 'tt' specifiers take their values from the current culture, not from the
            // culture argument, so the separator and the designator vary with the device locale.
            return String.Format("{0: MM/dd/yyyy hh:mm:ss tt}", nonIso8601DateAndTime);
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
