/*
 * Single-line counterpart of EditorGrid: a borderless entry inside a themed frame, with its text
 * bound to EntryText on this grid. Unlike EditorGrid, it keeps no field for the entry, so nothing
 * beyond its text can be changed after construction.
 */
using Cyvirex.Constants;
using Cyvirex.Renderers;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Grids.WideEntryGrids
{
    /// <summary>
    /// Full-width single-line entry row in an entry frame. EntryText binds two-way by default.
    /// </summary>
    public class WideEntryGrid : Grid
    {
        /// <summary>
        /// Two-way by default, so a binding with no mode receives what the user types.
        /// </summary>
        public static readonly BindableProperty EntryTextProperty =
            BindableProperty.Create(nameof(EntryText), typeof(string), typeof(WideEntryGrid), null, BindingMode.TwoWay);

        public WideEntryGrid()
        {
            // The entry's Text binds two-way by default, so edits flow from the entry to EntryText
            // and then to the outer binding.
            Children.Add(new Frame
            {
                Content = new BorderlessEntry { BackgroundColor = Color.Transparent }
                    .Bind(Entry.TextProperty, nameof(EntryText), source: this),
                HasShadow = false,
                Margin = new Thickness(0, 5),
                Padding = new Thickness(10, 0)
            }.DynamicResources(
                (Frame.CornerRadiusProperty, BaseLayouts.EntryFrameCornerRadius),
                (BackgroundColorProperty, BaseColorResources.EntryFrameBackgroundColor),
                (Frame.BorderColorProperty, BaseColorResources.EntryFrameBorderColor)));

            this.DynamicResource(PaddingProperty, BaseLayouts.BaseGridPadding);
        }

        public string EntryText
        {
            get => (string)GetValue(EntryTextProperty);
            set
            {
                if (string.Equals(EntryText, value)) return;
                SetValue(EntryTextProperty, value);
                OnPropertyChanged();
            }
        }
    }
}
