/*
 * Transparent, shadowless CustomFrame with 5-unit padding, aligned to the end of its row.
 */
using Cyvirex.Renderers;
using Xamarin.Forms;

namespace Cyvirex.Templates.Toggles
{
	public class ToggleFrame: CustomFrame
	{
		public ToggleFrame() : base()
		{
			BackgroundColor = Color.Transparent;
			Padding = 5.0;
			HasShadow = false;
			HorizontalOptions = LayoutOptions.End;
		}
	}
}
