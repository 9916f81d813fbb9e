/*
 * Picker preset with the default regular font, whose title and text colors follow the TextColor
 * dynamic resource.
 */
using Cyvirex.Constants;
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Pickers
{
    public class GenericPicker : Picker
    {
        public GenericPicker()
        {
            this.FontFamily = BaseFonts.DefaultRegular;

            this.DynamicResources(
                (TitleColorProperty, BaseColorResources.TextColor),
                (TextColorProperty, BaseColorResources.TextColor));
        }
    }
}
