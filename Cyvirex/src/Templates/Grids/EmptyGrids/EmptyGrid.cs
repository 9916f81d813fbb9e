/*
 * Grid whose bindable IsHidden flag drives its look: true (the default) leaves it fully opaque and
 * enabled, false fades it to half opacity and disables it, and each change raises IsHiddenChanged
 * for listeners.
 */
using Cyvirex.Constants;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Grids.EmptyGrids
{
    public class EmptyGrid : Grid
    {
        public delegate void IsHiddenChangeHandler();

        public event IsHiddenChangeHandler IsHiddenChanged;

        /// <summary>
        /// The changed callback runs for both setter and binding updates, because bindings call
        /// SetValue directly and skip the CLR setter.
        /// </summary>
        public static readonly BindableProperty IsHiddenProperty = BindableProperty.Create(
            nameof(IsHidden),
            typeof(bool),
            typeof(EmptyGrid),
            true,
            BindingMode.OneWay,
            propertyChanged: IsHiddenPropertyChanged);

        public bool IsHidden
        {
            get => (bool)GetValue(IsHiddenProperty);
            set
            {
                if (IsHidden == value) return;
                SetValue(IsHiddenProperty, value);
                OnPropertyChanged();
            }
        }

        private static void IsHiddenPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (!(bindable is EmptyGrid grid)) return;
            grid.Opacity = (bool)newValue ? 1 : 0.5;
            grid.IsEnabled = (bool)newValue;
            grid.IsHiddenChanged?.Invoke();
        }

        public EmptyGrid()
        {
            ColumnSpacing = 0;
            RowSpacing = 0;

            // Once the resource resolves, the dynamic column spacing replaces the zero
            // ColumnSpacing set above, while RowSpacing stays 0.
            this.Margin(0)
                .CenterExpandVertical()
                .DynamicResources((ColumnSpacingProperty, BaseLayouts.GridTemplateColumnSpacing),
                    (PaddingProperty, BaseLayouts.BaseGridPadding),
                    (HeightRequestProperty, BaseLayouts.DefaultGridHeight));
        }
    }
}
