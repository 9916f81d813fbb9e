using Cyvirex.Constants;
using Cyvirex.Templates.Buttons.BaseButtons;
using Xamarin.CommunityToolkit.Markup;

namespace Cyvirex.Templates.Buttons
{
    /// <summary>
    /// Smaller button placed at the end of a grid row.
    /// </summary>
    public class GridButton : BaseButton
    {
        public GridButton()
        {
            this.DynamicResources(
                (CornerRadiusProperty, BaseLayouts.GridButtonCornerRadius),
                (HeightRequestProperty, BaseLayouts.GridButtonHeightRequest));
        }
    }
}
