/*
 * Borderless entry for prompt popups. Its background colour, height and margin come from theme
 * resources and follow changes to those resources at run time.
 */
using Cyvirex.Constants;
using Cyvirex.Renderers;
using Xamarin.CommunityToolkit.Markup;

namespace Cyvirex.Templates.Entries
{
    /// <summary>
    /// Text entry of a prompt popup.
    /// </summary>
    public class PopupEntry : BorderlessEntry
    {
        public PopupEntry()
        {
            this.DynamicResources(
                (BackgroundColorProperty, BaseColorResources.EntryBackgroundColor),
                (HeightRequestProperty, BaseLayouts.PopupEntryFrameHeight),
                (MarginProperty, BaseLayouts.PopupEntryFrameMargin));
        }
    }
}
