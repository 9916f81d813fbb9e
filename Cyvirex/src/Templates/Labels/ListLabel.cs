using Cyvirex.Constants;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Labels {
    /// <summary>
    /// List row text, centred vertically within its row.
    /// </summary>
    public class ListLabel : Label {
        public ListLabel() {
            this.DynamicResources(
                (FontFamilyProperty, BaseFonts.DefaultRegular),
                (FontSizeProperty, BaseFonts.ListTextFontSize),
                (TextColorProperty, BaseColorResources.LabelTextColor) );
            
            VerticalOptions = LayoutOptions.Center;
        }
    }
}
