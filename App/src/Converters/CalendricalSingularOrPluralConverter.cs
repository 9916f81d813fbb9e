using System;
using System.Globalization;
using Xamarin.Forms;

namespace Converters
{
    /// <summary>
    /// The unit named by the parameter ("Year", "Month" or "Day") for a count: "Year" for 1,
    /// "Years" otherwise.
    /// </summary>
    public class CalendricalSingularOrPluralConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Convert.ToInt64(value, culture) == 1 ? $"{parameter}" : $"{parameter}s";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
