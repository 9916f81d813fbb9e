using Cyvirex.Constants;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Contents
{
    /// <summary>
    /// Empty gap closing the rows of a content block.
    /// </summary>
    public class ContentBlockEndSpacer : BoxView
    {
        public ContentBlockEndSpacer()
        {
            Color = Color.Transparent;
            this.Margin(0).DynamicResource(HeightRequestProperty, BaseLayouts.ContentBlockEndSpacerHeight);
        }
    }
}
