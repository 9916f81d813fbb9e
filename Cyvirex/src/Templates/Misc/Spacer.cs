/*
 * An empty BoxView used for vertical spacing; the parameterless form uses the resource height, and
 * the int form then sets an explicit height.
 */
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Misc
{
	public class Spacer : BoxView
	{
		public Spacer(int height) : this()
		{
			HeightRequest = height;
		}

		public Spacer()
		{
			this.Margin(0).DynamicResource(HeightRequestProperty, Constants.BaseLayouts.SpacerDefaultHeight);
		}
	}
}
