/*
 * Word-wrapped popup message label with 15 units of side padding, and font, size and colour from
 * theme resources.
 */
using Cyvirex.Constants;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Labels.Popup
{
    /// <summary>
    /// Message text under a popup's heading, inset from the popup's sides.
    /// </summary>
    public class PopupHeaderMessageLabel : Label
    {
        /// <summary>
        /// Chains to the parameterless constructor first, so styling is set before Text.
        /// </summary>
        public PopupHeaderMessageLabel(string text) : this()
        {
            Text = text;
        }

        public PopupHeaderMessageLabel()
        {
            // The padding is horizontal only; top and bottom stay at 0.
            Padding = new Thickness(15, 0);
            LineBreakMode = LineBreakMode.WordWrap;

            this.DynamicResources(
                (FontFamilyProperty, BaseFonts.DefaultRegular),
                (FontSizeProperty, BaseFonts.PopupTextFontSize),
                (TextColorProperty, BaseColorResources.PopupMessageColor));
        }
    }
}
