/*
 * Converts a hex color string to a Xamarin.Forms Color using Color.FromHex.
 */
using Xamarin.Forms;

namespace Extensions
{
    public static class StringExtensions
    {
        public static Color ToColor(this string hexColor) => Color.FromHex(hexColor);
    }
}
