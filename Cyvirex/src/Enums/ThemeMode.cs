/*
 * Theme choice; Automatic is zero, the default, beside explicit light and dark modes.
 */
namespace Cyvirex.Enums
{
    public enum ThemeMode
    {
        Automatic,
        LightMode,
        DarkMode
    }
}
