/*
 * Left-aligned, vertically centred header label whose text colour follows the theme, while its
 * font family is read once from application resources at construction.
 */
using Cyvirex.Constants;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Labels {
    public class EntryHeader : Label {
        public EntryHeader() {
            FontFamily = (string) Application.Current.Resources[BaseFonts.DefaultRegular];

            HorizontalOptions = LayoutOptions.Start;
            VerticalOptions = LayoutOptions.Center;
            // Takes effect only when the label sits inside a FlexLayout.
            FlexLayout.SetAlignSelf( this, FlexAlignSelf.Start );
            this.DynamicResource( TextColorProperty, BaseColorResources.TextColor );
        }
    }
}
