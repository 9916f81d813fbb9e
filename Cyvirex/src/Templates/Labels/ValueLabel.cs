using Cyvirex.Constants;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Labels
{
    /// <summary>
    /// Value shown beside a grid row's caption, in the muted value colour.
    /// </summary>
    public class ValueLabel : Label
    {
        public ValueLabel()
        {
            this.CenterVertical()
                .DynamicResources(
                    (FontFamilyProperty, BaseFonts.DefaultRegular),
                    (FontSizeProperty, BaseFonts.LabelTextFontSize),
                    (TextColorProperty, BaseColorResources.ValueLabelColor));
        }
    }
}
