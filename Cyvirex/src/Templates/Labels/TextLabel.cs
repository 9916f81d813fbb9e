/*
 * Vertically centred label for row captions; its font, size and colour follow theme resources at
 * run time.
 */
using Cyvirex.Constants;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Labels
{
    /// <summary>
    /// Caption of a grid row.
    /// </summary>
    public class TextLabel : Label
    {
        public TextLabel()
        {
            this.CenterVertical()
                .DynamicResources(
                    (FontFamilyProperty, BaseFonts.DefaultRegular),
                    (FontSizeProperty, BaseFonts.LabelTextFontSize),
                    (TextColorProperty, BaseColorResources.LabelTextColor));
        }
    }
}
