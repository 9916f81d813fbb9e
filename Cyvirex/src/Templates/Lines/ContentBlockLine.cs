/*
 * A thin horizontal divider that fills the width inside 15-unit side margins, with its colour and
 * height taken from dynamic resources.
 */
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Lines
{
	public class ContentBlockLine : BoxView
	{
		public ContentBlockLine()
		{
			this.FillExpandHorizontal()
				.Margins(15, 0, 15, 0)
				.DynamicResources(
					(BackgroundColorProperty, Constants.BaseColorResources.ContentBlockLineColor),
					(HeightRequestProperty, Constants.BaseLayouts.ContentBlockLineHeight)
				);
		}
	}
}
