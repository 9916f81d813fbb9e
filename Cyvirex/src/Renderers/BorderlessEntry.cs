/*
 * Entry subclass whose font family, font size and text color follow dynamic resources, so they
 * change whenever those resource values are set again.
 */
using Cyvirex.Constants;

using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Cyvirex.Renderers
{
  [Preserve(AllMembers = true)]
  public class BorderlessEntry : Entry
  {
    [Preserve(AllMembers = true)]
    public BorderlessEntry()
    {
      this.DynamicResources(
        (FontFamilyProperty, BaseFonts.DefaultRegular),
        (FontSizeProperty, BaseFonts.EntryTextFontSize),
        (TextColorProperty, BaseColorResources.EntryTextColor)
        );
    }
  }
}
