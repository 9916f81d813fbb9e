/*
 * Section sub-header whose size, font family, margin and colour track theme resources; the font
 * family is looked up under a literal key.
 */
using Cyvirex.Constants;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Labels {
    public class SubHeaderLabel : Label {
        public SubHeaderLabel() {
            this.DynamicResources(
                (FontSizeProperty, BaseFonts.SubHeaderTextFontSize),
                (FontFamilyProperty, "SemiBoldFont"),
                ( MarginProperty, BaseLayouts.SubHeaderMargin ), 
                (TextColorProperty, BaseColorResources.SubHeaderTextColor) );
            
            // Bold is fixed at construction and does not follow the theme.
            FontAttributes = FontAttributes.Bold;
        }
    }
}
