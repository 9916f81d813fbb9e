/*
 * Separator lines for popups: both are BoxViews colored by PopupSeparatorColor, with their
 * thickness taken from the PopupLineHeight resource.
 */
using Cyvirex.Constants;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Popups
{
    // Horizontal Line for Popups
    public class PopupHorizontal : BoxView
    {
        /// <summary>
        /// Fills the available width and sits at the top of its space; the resource sets its
        /// height.
        /// </summary>
        public PopupHorizontal()
        {
            this.TopExpand()
                .FillExpandHorizontal()
                .Margin(0)
                .DynamicResources(
                (BackgroundColorProperty, BaseColorResources.PopupSeparatorColor),
                (HeightRequestProperty, BaseLayouts.PopupLineHeight));
        }
    }

    // Vertical Line for Popups
    public class PopupVertical : BoxView
    {
        /// <summary>
        /// Fills the available height and is centred horizontally; the same resource sets its
        /// width.
        /// </summary>
        public PopupVertical()
        {
            this.FillExpandVertical()
                .CenterExpandHorizontal()
                .Margin(0)
                .DynamicResources(
                (BackgroundColorProperty, BaseColorResources.PopupSeparatorColor),
                (WidthRequestProperty, BaseLayouts.PopupLineHeight));
        }
    }
}
