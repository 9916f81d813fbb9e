/*
 * Supplies icon tint colors as static properties. Each read parses the hex string again and
 * returns a new Color, whereas the fields in BaseColors are parsed only once.
 */
using Xamarin.Forms;

namespace Cyvirex.Constants
{
    /// <summary>
    /// The class is not static, but every member is static and is read through the class name.
    /// </summary>
    public class BaseIconColors
    {
        public static Color Asphalt => Color.FromHex("34495E");
        public static Color Blue1 => Color.FromHex("007AFF");
        public static Color Blue2 => Color.FromHex("35AADC");
        public static Color Blue3 => Color.FromHex("5756D5");
        public static Color Green => Color.FromHex("27AE60");
        public static Color Grey => Color.FromHex("8E8E93");
        public static Color Orange => Color.FromHex("FD9400");
        public static Color Pink => Color.FromHex("FF2D55");
        public static Color Pumpkin => Color.FromHex("FF9237");
        public static Color Purple => Color.FromHex("5856d6");
        public static Color Purple2 => Color.FromHex("AF52DE");
        public static Color Sunflower => Color.FromHex("F1C40F");
        public static Color Wisteria => Color.FromHex("8E44AD");
        public static Color Yellow => Color.FromHex("DDAA00");

    }
}
