/*
 * Holds one string key, matching its property name, for theme changes.
 */
namespace Cyvirex.Constants
{
	public static class BaseMessages
	{
		public static string ThemeChanged => "ThemeChanged";
	}
}
