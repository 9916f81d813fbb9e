/*
 * Icon-font glyphs; Star's string matches the Favorites tab icon.
 */
namespace Fonts
{
	public static class FontAwesomeSolid
	{
		public static string Star => "\uf005";
	}
}
