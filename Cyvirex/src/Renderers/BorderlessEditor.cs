/*
 * Editor subclass with no added behavior, marked with Preserve so the linker keeps its members.
 */
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Cyvirex.Renderers
{
  [Preserve(AllMembers = true)]
  public class BorderlessEditor : Editor
  {
    [Preserve(AllMembers = true)]
    public BorderlessEditor()
    {
    }
  }
}
