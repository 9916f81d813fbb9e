/*
 * Shows a notification schedule's NotifyTime as year/month/day with 12-hour time and AM/PM;
 * ConvertBack throws.
 */
using System;
using System.Globalization;
using Plugin.LocalNotification;
using Xamarin.Forms;

namespace Cyvirex.Converters
{
    public class NotifyTimeToDateAndTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a NotificationRequestSchedule with NotifyTime set; if NotifyTime
            // is null, .Value throws InvalidOperationException.
            return ((NotificationRequestSchedule)value).NotifyTime.Value.ToString("yyyy/MM/dd hh:mm tt");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
