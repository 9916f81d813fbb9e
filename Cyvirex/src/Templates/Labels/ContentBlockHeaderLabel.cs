/*
 * A Label styled as a content block header: its font size, margin and colour come from dynamic
 * resource keys, and its text is always shown upper-cased.
 */
using Xamarin.CommunityToolkit.Markup;
using Xamarin.Forms;

namespace Cyvirex.Templates.Labels
{
	public class ContentBlockHeaderLabel : Label
	{
		public ContentBlockHeaderLabel()
			: base()
		{
			this.DynamicResources(
				(Label.FontSizeProperty, Constants.BaseFonts.ContentBlockHeaderTextFontSize),
				(Label.MarginProperty, Constants.BaseLayouts.ContentBlockHeaderMargin),
				(Label.TextColorProperty, Constants.BaseColorResources.ContentBlockHeaderTextColor)
			);

			TextTransform = TextTransform.Uppercase;
		}
	}
}
