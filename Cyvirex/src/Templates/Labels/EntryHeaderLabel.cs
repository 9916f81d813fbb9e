/*
 * Vertically centred caption label whose text is fixed at construction, while font, size and
 * colour follow theme resources.
 */
using Cyvirex.Constants;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Labels
{
    /// <summary>
    /// Caption above an entry field.
    /// </summary>
    public class EntryHeaderLabel : Label
    {
        /// <summary>
        /// There is no parameterless constructor, so the caption must be given here.
        /// </summary>
        public EntryHeaderLabel(string text)
        {
            Text = text;

            this.CenterVertical()
                .DynamicResources(
                    (FontFamilyProperty, BaseFonts.DefaultRegular),
                    (FontSizeProperty, BaseFonts.EntryHeaderLabelFontSize),
                    (TextColorProperty, BaseColorResources.EntryHeaderLabelTextColor));
        }
    }
}
