/*
 * Shows a row with a text label bound to this grid's LabelText and, after CheckVisible first
 * changes, a check icon whose visibility follows that property. Tapping the row runs the command
 * at TapCommand with TapCommandParam as its parameter. The constructor adds the label first, so
 * the change callback can assume the icon is the child at index 1.
 */
using Cyvirex.Constants;
using Cyvirex.Extensions;
using Cyvirex.Templates.Grids.BaseGrids;
using Cyvirex.Templates.Labels;
using Cyvirex.Templates.Labels.Icons;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using static Xamarin.CommunityToolkit.Markup.GridRowsColumns;

namespace Cyvirex.Templates.Grids.RadioButtonGrids
{
    public class RadioButtonGrid : BaseGrid
    {
        public bool CheckVisible
        {
            get
            {

                return (bool)GetValue(CheckVisibleProperty);
            }

            set
            {
                // Returning early on an equal value skips SetValue and the extra notification that
                // OnPropertyChanged would raise.
                if (CheckVisible == value) return;
                SetValue(CheckVisibleProperty, value);
                OnPropertyChanged();
            }
        }

        public static readonly BindableProperty CheckVisibleProperty =
            BindableProperty.Create(
                nameof(CheckVisible),
                typeof(bool),
                typeof(RadioButtonGrid),
                defaultValue: false,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: CheckVisiblePropertyChanged);

        /// <summary>
        /// Runs after each change of CheckVisible. A new icon is built every time but added only
        /// while the grid has fewer than two children, so the first change inserts it and later
        /// changes just toggle the existing child at index 1.
        /// </summary>
        private static void CheckVisiblePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is RadioButtonGrid radioButtonGrid) 
            {
                var checkIcon = new RightIcon()
                {
                    Text = "\uf00c"
                }.DynamicResource(Label.TextColorProperty, BaseColorResources.GridCheckIconColor);

                if (radioButtonGrid.Children.Count < 2)
                radioButtonGrid.AddChild(checkIcon, 0, 1, 1, 1);
                radioButtonGrid.Children[1].IsVisible = (bool)newValue;

            }
        }

        public RadioButtonGrid() 
        {
            ColumnDefinitions = Columns.Define(Stars(1), 30);

            var textLabel = new TextLabel().Bind(Label.TextProperty, source: this, path: "LabelText", mode: BindingMode.OneWay);

            // The label sits at column 0, row 0, the star-sized column.
            Children.Add(textLabel,0,0);

            this.BindTapGesture(path: "TapCommand", source: this, commandParameterPath: "TapCommandParam", commandParameterSource: this);

        }
    }
}
