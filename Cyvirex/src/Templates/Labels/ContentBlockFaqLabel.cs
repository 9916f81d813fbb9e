/*
 * A Label styled as an FAQ subheader from dynamic resource keys for font size, margin and text
 * colour, with 15 units of bottom padding.
 */
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Labels
{
	public class ContentBlockFaqLabel : Label
	{
		public ContentBlockFaqLabel() : base()
		{
			this.DynamicResources(
				(Label.FontSizeProperty, Constants.BaseFonts.SubHeaderTextFontSize),
				(Label.MarginProperty, Constants.BaseLayouts.SubHeaderMargin),
				(Label.TextColorProperty, Constants.BaseColorResources.LabelTextColor)
			).Paddings(0, 0, 0, 15);
		}
	}
}
