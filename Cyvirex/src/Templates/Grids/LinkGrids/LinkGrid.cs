/*
 * Tappable row with an icon frame in an auto-sized first column and a link label filling the rest;
 * icon text, icon colour, label text and the tap command with its parameter all come from this
 * grid's bindable properties.
 */
using Cyvirex.Extensions;
using Cyvirex.Templates.Labels;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Cyvirex.Templates.Grids.BaseGrids;

namespace Cyvirex.Templates.Grids.LinkGrids
{
    public class LinkGrid : BaseGrid
    {
        public LinkGrid()
        {
            // Binding the label's IsEnabled to the grid's means disabling the row also disables
            // the label.
            LinkLabel label = new LinkLabel()
            .Bind(Label.TextProperty, nameof(LabelText), source: this)
            .Bind(VisualElement.IsEnabledProperty, nameof(IsEnabled), source: this);

            ColumnDefinitions = Columns.Define(Auto, Stars(1));

            var iconFrame = new Frames.IconFontFrame() { FrameButtonTextColor = Color.White }
            .Bind(Buttons.FrameButtons.FrameButton.FrameButtonTextProperty, nameof(IconText), source: this)
            .Bind(VisualElement.BackgroundColorProperty, nameof(IconBackgroundColor), source: this);

            AddChild(item: iconFrame, column: 0, row: 0);
            AddChild(item: label, column: 1, row: 0);

            this.BindTapGesture(nameof(TapCommand), this, nameof(TapCommandParam), this);
        }
    }
}
