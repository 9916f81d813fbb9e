/*
 * Frame that centres itself on both axes and takes its background colour, corner radius and margin
 * from dynamic resources, so a resource change restyles an existing popup without rebuilding it.
 */
using Xamarin.Forms;
using Xamarin.CommunityToolkit.Markup;
using Cyvirex.Constants;

namespace Cyvirex.Templates.Popups
{
    public class PopupFrame : Frame
    {
        public PopupFrame() : base()
        {
            HorizontalOptions = LayoutOptions.Center;
            VerticalOptions = LayoutOptions.Center;
            this.DynamicResources(
                (VisualElement.BackgroundColorProperty, BaseColorResources.PopupBackgroundColor),
                (Frame.CornerRadiusProperty, BaseLayouts.PopupCornerRadius),
                (View.MarginProperty, BaseLayouts.PopupMargin)
            );
        }
    }
}
