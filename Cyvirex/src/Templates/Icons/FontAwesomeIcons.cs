namespace Cyvirex.Templates.Icons
{
    /// <summary>
    /// Font Awesome glyphs by name, for the icon fonts.
    /// </summary>
    public static class FontAwesomeIcons
    {
        public const string InfoCircle = "\uf05a";
        public const string ShareAlt = "\uf1e0";
    }
}
