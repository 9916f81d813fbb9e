using Cyvirex.Constants;
using Cyvirex.Templates.Buttons.FrameButtons;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Frames
{
    /// <summary>
    /// Square coloured tile showing one icon glyph; the tile colour is its BackgroundColor. Taps pass
    /// through it to the row it sits in.
    /// </summary>
    public class IconFontFrame : FrameButton
    {
        public IconFontFrame()
        {
            CornerRadius = 6;
            Padding = 0;
            FontFamily = BaseFonts.FaProSolid;
            InputTransparent = true;

            this.CenterVertical()
                .DynamicResources(
                    (FrameButtonFontSizeProperty, BaseFonts.TabIconFontSize),
                    (WidthRequestProperty, BaseLayouts.SvgIconWidthRequest),
                    (HeightRequestProperty, BaseLayouts.SvgIconWidthRequest));
        }
    }
}
