/*
 * Defines the app's fixed palette as Xamarin.Forms colors parsed from hex strings. The fields are
 * static and not readonly, so each is parsed once, when the class is first touched, and any
 * assignment changes the color for every later reader. Neutral and other single colors come first,
 * followed by Light and Dark pairs for each accent hue.
 */
using Xamarin.Forms;

namespace Cyvirex.Constants
{
	public static class BaseColors
	{
		/// <summary>
		/// FromHex reads six hex digits as red, green and blue at full opacity. A leading '#' is
		/// optional and letter case does not matter, so the bare uppercase strings here and the
		/// prefixed lowercase ones below parse the same way.
		/// </summary>
		public static Color Grey00 = Color.FromHex("000000");
		public static Color Grey07 = Color.FromHex("007AFF");
		public static Color Grey05 = Color.FromHex("050505");
		public static Color Grey0A = Color.FromHex("0A0A0A");
		public static Color Grey11 = Color.FromHex("111111");
		public static Color Grey12 = Color.FromHex("121212");
		public static Color Grey15 = Color.FromHex("151515");
		public static Color Grey1C = Color.FromHex("1C1C1E");
		public static Color Grey1E = Color.FromHex("1E1E1E");
		public static Color Grey21 = Color.FromHex("212121");
		public static Color Grey28 = Color.FromHex("282828");
		public static Color Grey30 = Color.FromHex("30D158");
		public static Color Grey33 = Color.FromHex("333333");
		public static Color Grey34 = Color.FromHex("34C759");
		public static Color Grey3D = Color.FromHex("3D3C41");
		public static Color Grey44 = Color.FromHex("444444");
		public static Color Grey51 = Color.FromHex("515151");
		public static Color Grey55 = Color.FromHex("555555");
		public static Color Grey66 = Color.FromHex("666666");
		public static Color Grey77 = Color.FromHex("777777");
		public static Color Grey88 = Color.FromHex("888888");
		public static Color Grey8E = Color.FromHex("8E8E8E");
		public static Color Grey99 = Color.FromHex("999999");
		public static Color GreyAA = Color.FromHex("AAAAAA");
		public static Color GreyB6 = Color.FromHex("B6B6B6");
		public static Color GreyBB = Color.FromHex("BBBBBB");
		public static Color GreyCC = Color.FromHex("CCCCCC");
		public static Color GreyD0 = Color.FromHex("D0D0D0");
		public static Color GreyDF = Color.FromHex("DFDFDF");
		public static Color GreyE6 = Color.FromHex("E6E6E6");
		public static Color GreyEF = Color.FromHex("EFEFF4");
		public static Color GreyF1 = Color.FromHex("F1F1F1");
		public static Color GreyF2 = Color.FromHex("F2F2F2");
		public static Color GreyF3 = Color.FromHex("F3F3F3");
		public static Color GreyF4 = Color.FromHex("F4F4F4");
		public static Color GreyF6 = Color.FromHex("F6F6F6");
		public static Color GreyFC = Color.FromHex("FCFCFC");
		public static Color GreyFE = Color.FromHex("FEFFFE");
		public static Color GreyFF = Color.FromHex("FFFFFF");
		/// <summary>
		/// GreyDA comes after GreyFF rather than in hex order, so code should not assume this list
		/// is sorted.
		/// </summary>
		public static Color GreyDA = Color.FromHex("DADADA");
		/// <summary>
		/// The Android entry also comes as a Light and Dark pair, like the iOS hues below.
		/// </summary>
		public static Color AndroidLightPink = Color.FromHex("FF0266");
		public static Color AndroidDarkPink = Color.FromHex("FF0266");
		/// <summary>
		/// Each iOS hue has a Light field and a Dark field next to each other. The hues run red,
		/// orange, yellow, green, mint, teal, cyan, blue, indigo, purple, pink, brown, which is the
		/// same order as the hue keys in BaseColorResources.
		/// </summary>
		public static Color IosLightRed = Color.FromHex("#ff3b30");
		public static Color IosDarkRed = Color.FromHex("#ff453a");
		public static Color IosLightOrange = Color.FromHex("#ff9500");
		public static Color IosDarkOrange = Color.FromHex("#ff9f0a");
		public static Color IosLightYellow = Color.FromHex("#ffcc00");
		public static Color IosDarkYellow = Color.FromHex("#ffd60a");
		public static Color IosLightGreen = Color.FromHex("#34c759");
		public static Color IosDarkGreen = Color.FromHex("#30d158");
		public static Color IosLightMint = Color.FromHex("#00c7bd");
		public static Color IosDarkMint = Color.FromHex("#66d4cf");
		public static Color IosLightTeal = Color.FromHex("#30b0c7");
		public static Color IosDarkTeal = Color.FromHex("#40c8e0");
		public static Color IosLightCyan = Color.FromHex("#32ade6");
		public static Color IosDarkCyan = Color.FromHex("#64d3ff");
		public static Color IosLightBlue = Color.FromHex("#007aff");
		public static Color IosDarkBlue = Color.FromHex("#0a84ff");
		public static Color IosLightIndigo = Color.FromHex("#5856d6");
		public static Color IosDarkIndigo = Color.FromHex("#5e5ce6");
		public static Color IosLightPurple = Color.FromHex("#af52de");
		public static Color IosDarkPurple = Color.FromHex("#bf5af2");
		public static Color IosLightPink = Color.FromHex("#ff2d55");
		public static Color IosDarkPink = Color.FromHex("#ff375f");
		public static Color IosLightBrown = Color.FromHex("#a2845e");
		public static Color IosDarkBrown = Color.FromHex("#ac8e68");
	}
}
