/*
 * Date picker subclass that adds nothing to DatePicker; Preserve keeps it and its constructor from
 * linker removal.
 */
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Cyvirex.Renderers
{
  [Preserve(AllMembers = true)]
  public class BorderlessDatePicker : DatePicker
  {
    [Preserve(AllMembers = true)]
    public BorderlessDatePicker()
    {
      
    }
  }
}
