/*
 * Sets the status bar colour, either from a ThemeMode or from an explicit colour plus a text-shade
 * flag.
 */
using Cyvirex.Enums;
using Xamarin.Forms;

namespace Cyvirex.Interfaces
{
    public interface IStatusBarStyle
    {
        void SetStatusBarColor(ThemeMode theme);
        void SetStatusBarColor(Color statusBarBackgroundColor, bool isLightModeText);
    }
}
