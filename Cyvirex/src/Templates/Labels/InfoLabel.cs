/*
 * Word-wrapping informational text whose font, size and colour all track theme resources; it sits
 * at the top of its space and is left-aligned, so wrapped lines start flush.
 */
using Cyvirex.Constants;
using Cyvirex.Templates.Spans;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Labels {
    public class InfoLabel : Label {
        internal SpanLabel label;

        public InfoLabel() {
            this.DynamicResources( 
                (FontFamilyProperty, BaseFonts.DefaultRegular),
                (FontSizeProperty, BaseFonts.InfoTextFontSize), 
                (TextColorProperty, BaseColorResources.InfoLabelColor) );
            
            LineBreakMode = LineBreakMode.WordWrap;
            VerticalOptions = LayoutOptions.Start;
            HorizontalTextAlignment = TextAlignment.Start;
        }
    }
}
