/*
 * Two-column row with a caption on the left and a value on the right, each half the width, whose
 * texts are bound to this grid's LabelText and ValueText.
 */
using Cyvirex.Constants;
using Cyvirex.Templates.Labels;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Cyvirex.Templates.Grids.BaseGrids;

namespace Cyvirex.Templates.Grids.LabelValue
{
    public class LabelValueGrid : BaseGrid
    {
        public LabelValueGrid()
        {
            ColumnDefinitions = Columns.Define(Star, Star);

            this.Padding(0, 5)
            .DynamicResource(MarginProperty, nameof(BaseLayouts.InfoGridMargin));

            var infoLabel = new InfoLabel()
                .Start()
                .CenterVertical()
                .Column(0)
                .Bind(Label.TextProperty, nameof(LabelText), source: this);

            var infoValue = new InfoLabel()
                .End()
                .CenterVertical()
                .Column(1)
                .Bind(Label.TextProperty, nameof(ValueText), source: this);

            // Children.Add(view, left, top) puts each label at that column in row 0, matching the
            // Column already set on it.
            Children.Add(infoLabel, 0, 0);
            Children.Add(infoValue, 1, 0);
        }
    }
}
