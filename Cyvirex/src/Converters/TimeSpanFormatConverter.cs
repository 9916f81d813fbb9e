/*
 * Shows a TimeSpan as a 12-hour clock time with AM/PM by placing its hours, minutes and seconds on
 * today's date.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Cyvirex.Converters
{
    public class TimeSpanFormatConverter: IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            var timeSpan = (TimeSpan)value;
            var now = DateTime.Now;

            // The days are dropped, so 1 day 14 h 5 min gives 02:05 PM. A negative span makes the
            // DateTime constructor throw.
            return new DateTime(now.Year, now.Month, now.Day, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds).ToString("hh:mm tt");
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
