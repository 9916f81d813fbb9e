/*
 * Lays out a four-column row whose icon tile, caption and value are bound to the row's own
 * BaseGrid properties. Setting IconText, IconBackgroundColor, LabelText or ValueText on the row
 * therefore updates its children.
 */
using Cyvirex.Constants;
using Cyvirex.Templates.Buttons.FrameButtons;
using Cyvirex.Templates.Frames;
using Cyvirex.Templates.Grids.BaseGrids;
using Cyvirex.Templates.Labels;
using Cyvirex.Templates.Labels.Icons;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Grids.ArrowGrids
{
    /// <summary>
    /// Tappable row: icon tile, caption, optional value and a chevron. A tap anywhere on the row runs
    /// TapCommand with TapCommandParam.
    /// </summary>
    public class ArrowGrid : BaseGrid
    {
        public ArrowGrid()
        {
            // The caption's star column takes all the width left after the auto-sized icon, value
            // and chevron columns.
            ColumnDefinitions = Columns.Define(Auto, Star, Auto, Auto);

            // This runs after the BaseGrid constructor, so this padding resource replaces the base
            // padding.
            this.DynamicResource(PaddingProperty, BaseLayouts.ArrowGridPadding);

            var icon = new IconFontFrame { FrameButtonTextColor = Color.White }
                .Bind(FrameButton.FrameButtonTextProperty, nameof(IconText), source: this)
                .Bind(BackgroundColorProperty, nameof(IconBackgroundColor), source: this);

            var label = new TextLabel()
                .Bind(Label.TextProperty, nameof(LabelText), source: this);

            var value = new ValueLabel { HorizontalOptions = LayoutOptions.End }
                .Bind(Label.TextProperty, nameof(ValueText), source: this);

            var chevron = new RightIcon { Text = "\uf054" }
                .DynamicResource(Label.TextColorProperty, BaseColorResources.GridChevronRightIconColor);

            AddChild(icon, 0, 0);
            AddChild(label, 0, 1);
            AddChild(value, 0, 2);
            AddChild(chevron, 0, 3);

            // TapCommand and TapCommandParam are read through bindings on this grid, so they can
            // be set or bound after construction.
            this.BindTapGesture(nameof(TapCommand), this, nameof(TapCommandParam), this);
        }
    }
}
