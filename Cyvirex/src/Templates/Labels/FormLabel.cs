/*
 * Small, vertically centred and expanding label whose size is fixed from the platform's Small
 * named size while its colour tracks the theme.
 */
using Cyvirex.Constants;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Labels {
    public class FormLabel : Label {
        public FormLabel() {
            FontSize = Device.GetNamedSize( NamedSize.Small, typeof(Label) );
            VerticalOptions = LayoutOptions.CenterAndExpand;
            this.DynamicResource( TextColorProperty, BaseColorResources.TextColor );
        }
    }
}
