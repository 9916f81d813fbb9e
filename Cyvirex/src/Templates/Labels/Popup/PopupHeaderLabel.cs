/*
 * Popup heading label in the medium font, with size and colour from theme resources; its text can
 * be passed in or set later.
 */
using Cyvirex.Constants;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Labels.Popup
{
    /// <summary>
    /// Heading of a popup.
    /// </summary>
    public class PopupHeaderLabel : Label
    {
        /// <summary>
        /// this() runs first, so the styling is applied before Text is set.
        /// </summary>
        public PopupHeaderLabel(string text) : this()
        {
            Text = text;
        }

        public PopupHeaderLabel()
        {
            this.DynamicResources(
                (FontFamilyProperty, BaseFonts.DefaultMedium),
                (FontSizeProperty, BaseFonts.PopupHeaderFontSize),
                (TextColorProperty, BaseColorResources.PopupHeaderTextColor));
        }
    }
}
