/*
 * Builds a footer tab as a stack of an icon label over a caption label. Whenever IsSelected
 * changes, it recolours both by pointing their text colour at the selected or unselected theme
 * resource. The constructor colours them once for the initial state, and IsSelectedPropertyChanged
 * repeats this on each later change.
 */
using Cyvirex.Constants;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Labels
{
    /// <summary>
    /// Footer tab: an icon over a caption, drawn in the selected or unselected footer colour.
    /// </summary>
    public class PageFooterTab : StackLayout
    {
        public static readonly BindableProperty IsSelectedProperty = BindableProperty.Create(
            nameof(IsSelected), typeof(bool), typeof(PageFooterTab), false, propertyChanged: IsSelectedPropertyChanged);

        /// <summary>
        /// Kept as fields so SetColors can recolour both labels after construction.
        /// </summary>
        private readonly Label _icon;
        private readonly Label _caption;

        public PageFooterTab(string tabIcon, string tabName)
        {
            Spacing = 2;
            HorizontalOptions = LayoutOptions.FillAndExpand;
            VerticalOptions = LayoutOptions.Center;

            _icon = new Label { Text = tabIcon, FontFamily = BaseFonts.FaProSolid, HorizontalTextAlignment = TextAlignment.Center }
                .DynamicResource(Label.FontSizeProperty, BaseFonts.PageFooterTabIconFontSize);
            _caption = new Label { Text = tabName, HorizontalTextAlignment = TextAlignment.Center }
                .DynamicResources(
                    (Label.FontFamilyProperty, BaseFonts.DefaultRegular),
                    (Label.FontSizeProperty, BaseFonts.PageFooterTabTextFontSize));

            Children.Add(_icon);
            Children.Add(_caption);

            this.DynamicResource(BackgroundColorProperty, BaseColorResources.PageFooterBackgroundColor);
            // This call is needed because the change callback does not run for the default false,
            // so without it the tab would keep the label default text colour until it was first
            // selected.
            SetColors();
        }

        public bool IsSelected
        {
            get => (bool)GetValue(IsSelectedProperty);
            set
            {
                if (IsSelected == value) return;
                SetValue(IsSelectedProperty, value);
                OnPropertyChanged();
            }
        }

        private static void IsSelectedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is PageFooterTab tab) tab.SetColors();
        }

        private void SetColors()
        {
            var key = IsSelected ? BaseColorResources.PageFooterSelectedColor : BaseColorResources.PageFooterUnselectedColor;
            // Binding the same property to a new resource key replaces the previous key, so theme
            // changes follow the current selection state.
            _icon.DynamicResource(Label.TextColorProperty, key);
            _caption.DynamicResource(Label.TextColorProperty, key);
        }
    }
}
