/*
 * Horizontal stack with 5-unit spacing between its children.
 */
using Xamarin.Forms;

namespace Cyvirex.Templates.Toggles
{
	public class ToggleStack : StackLayout
	{
		public ToggleStack()
		{
			Orientation = StackOrientation.Horizontal;
			Spacing = 5.0;
		}
	}
}
