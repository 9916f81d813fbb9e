/*
 * Plain label whose text colour and font size track theme resources; the font family is assigned
 * straight from the constant at construction.
 */
using Cyvirex.Constants;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Labels {
    public class GenericLabel : Label {
        public GenericLabel() {
            FontFamily = BaseFonts.DefaultRegular;
            
            this.DynamicResources( 
                (TextColorProperty, BaseColorResources.TextColor), 
                (FontSizeProperty, BaseFonts.LabelTextFontSize) );
        }
    }
}
