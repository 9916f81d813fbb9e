/*
 * Icon label in the solid icon font, centred vertically, with size and colour from theme
 * resources.
 */
using Cyvirex.Constants;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Labels.Icons
{
    /// <summary>
    /// Chevron glyph that steps the welcome slides.
    /// </summary>
    public class WelcomeIcon : Label
    {
        public WelcomeIcon()
        {
            // No glyph is set here; whoever creates the icon assigns Text.
            FontFamily = BaseFonts.FaProSolid;
            VerticalTextAlignment = TextAlignment.Center;

            this.CenterVertical()
                .DynamicResources(
                    (FontSizeProperty, BaseFonts.WelcomeIconFontSize),
                    (TextColorProperty, BaseColorResources.WelcomeChevronIconColor));
        }
    }
}
