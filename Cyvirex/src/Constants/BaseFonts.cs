/*
 * Gathers string keys for size and typeface resources. Each key returns a string equal to its
 * property name, so a resource stored under any other spelling is not found. The size keys come
 * first, grouped by control, followed by the weight-named keys.
 */
namespace Cyvirex.Constants
{
	public static class BaseFonts
	{
		/// <summary>
		/// Size keys for the carousel, content blocks, entries, icons, labels, popups, the page
		/// header and footer, lists and wide buttons.
		/// </summary>
		public static string CarouselFooterFontSize => "CarouselFooterFontSize";
		public static string CarouselHeadingFontSize => "CarouselHeadingFontSize";
		public static string CarouselSubHeadingFontSize => "CarouselSubHeadingFontSize";
		public static string ContentBlockHeaderTextFontSize => "ContentBlockHeaderTextFontSize";
		public static string ContentBlockLabelTextFontSize => "ContentBlockLabelTextFontSize";
		public static string EntryHeaderLabelFontSize => "EntryHeaderLabelFontSize";
		public static string EntryTextFontSize => "EntryTextFontSize";
		public static string RightIconFontSize => "RightIconFontSize";
		public static string TabIconFontSize => "TabIconFontSize";
		public static string WelcomeIconFontSize => "WelcomeIconFontSize";
		public static string ButtonLinkLabelTextFontSize => "ButtonLinkLabelTextFontSize";
		public static string LabelTextFontSize => "LabelTextFontSize";
		public static string PopupButtonFontSize => "PopupButtonFontSize";
		public static string PopupHeaderFontSize => "PopupHeaderFontSize";
		public static string PopupTextFontSize => "PopupTextFontSize";
		public static string PageFooterTabIconFontSize => "PageFooterTabIconFontSize";
		public static string PageFooterTabTextFontSize => "PageFooterTabTextFontSize";
		public static string PageHeaderIconFontSize => "PageHeaderIconFontSize";
		public static string InfoTextFontSize => "InfoTextFontSize";
		public static string ListTextFontSize => "ListTextFontSize";
		public static string SubHeaderTextFontSize => "SubHeaderTextFontSize";
		public static string WideButtonFontSize => "WideButtonFontSize";

		/// <summary>
		/// Weight-named keys: four for Default and four for FaPro. Unlike the keys above, none of
		/// these names a size.
		/// </summary>
		public static string DefaultBold => "DefaultBold";
		public static string DefaultLight => "DefaultLight";
		public static string DefaultMedium => "DefaultMedium";
		public static string DefaultRegular => "DefaultRegular";
		public static string FaProLight => "FaProLight";
		public static string FaProRegular => "FaProRegular";
		public static string FaProSolid => "FaProSolid";
		public static string FaProThin => "FaProThin";

	}
}
