using Cyvirex.Constants;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Labels.Icons
{
    /// <summary>
    /// Small glyph at the right end of a grid row, such as a check mark or a chevron.
    /// </summary>
    public class RightIcon : Label
    {
        public RightIcon()
        {
            FontFamily = BaseFonts.FaProSolid;

            this.End()
                .CenterVertical()
                .DynamicResource(FontSizeProperty, BaseFonts.RightIconFontSize);
        }
    }
}
