using Cyvirex.Constants;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Icons
{
    /// <summary>
    /// Glyph shown in a page header, in the solid or the regular icon font. Its colour follows the
    /// navigation bar text until IconColor is set or bound.
    /// </summary>
    public class PageHeadingIcon : Label
    {
        public static readonly BindableProperty IconColorProperty =
            BindableProperty.Create(nameof(IconColor), typeof(Color), typeof(PageHeadingIcon), Color.Default);

        public PageHeadingIcon(string glyph, bool isSolidIcon = false)
        {
            Text = glyph;
            FontFamily = isSolidIcon ? BaseFonts.FaProSolid : BaseFonts.FaProRegular;
            Padding = new Thickness(10, 0);
            VerticalTextAlignment = TextAlignment.Center;

            this.CenterVertical()
                .Bind(TextColorProperty, nameof(IconColor), source: this)
                .DynamicResources(
                    (FontSizeProperty, BaseFonts.PageHeaderIconFontSize),
                    (IconColorProperty, BaseColorResources.NavBarTextColor));
        }

        public Color IconColor
        {
            get => (Color)GetValue(IconColorProperty);
            set
            {
                if (IconColor == value) return;
                SetValue(IconColorProperty, value);
                OnPropertyChanged();
            }
        }
    }
}
