/*
 * Fixed RGB colours from hex: light- and dark-mode orange shades and a near-black grey.
 */
using Xamarin.Forms;

namespace Constants
{
	public static class AppColors
	{
		public static Color LightModeOrange = Color.FromHex("FF9500");
		public static Color DarkModeOrange = Color.FromHex("FF9F0A");
		public static Color Grey12 = Color.FromHex("121212");
	}
}
