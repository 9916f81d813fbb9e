/*
 * Time picker subclass with no added behavior, marked with Preserve so the linker keeps its
 * members.
 */
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Cyvirex.Renderers
{
  [Preserve(AllMembers = true)]
  public class BorderlessTimePicker : TimePicker
  {
    [Preserve(AllMembers = true)]
    public BorderlessTimePicker()
    {
    }
  }
}
