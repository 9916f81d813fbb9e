/*
 * Gathers string keys for layout resources such as corner radii, sizes, paddings, margins and
 * spacing. Each key equals its property name, and a lookup matches only that exact string. The
 * keys are grouped as buttons, content blocks, grids and headings, pages and popups, and then wide
 * buttons.
 */
namespace Cyvirex.Constants
{
	public static class BaseLayouts
	{
		/// <summary>
		/// Base button keys: corner radius, font size, height, padding and width.
		/// </summary>
		public static string BaseButtonCornerRadius => "BaseButtonCornerRadius";
		public static string BaseButtonFontSize => "BaseButtonFontSize";
		public static string BaseButtonHeightRequest => "BaseButtonHeightRequest";
		public static string BaseButtonPadding => "BaseButtonPadding";
		public static string BaseButtonWidthRequest => "BaseButtonWidthRequest";

		public static string ContentBlockBulletLabelMargin => "ContentBlockBulletLabelMargin";
		public static string ContentBlockCustomFrameMargin => "ContentBlockCustomFrameMargin";
		public static string ContentBlockEndSpacerHeight => "ContentBlockEndSpacerHeight";
		public static string ContentBlockFrameBorderPadding => "ContentBlockFrameBorderPadding";
		public static string ContentBlockFrameCornerRadius => "ContentBlockFrameCornerRadius";
		public static string ContentBlockFrameMargin => "ContentBlockFrameMargin";
		public static string ContentBlockHeaderMargin => "ContentBlockHeaderMargin";
		public static string ContentBlockLabelRowHeight => "ContentBlockLabelRowHeight";
		public static string ContentBlockLineHeight => "ContentBlockLineHeight";
		public static string ContentBlockMargin => "ContentBlockMargin";
		/// <summary>
		/// The grid keys include padding for plain and arrow grids, a default row height, the
		/// sizing of tapped buttons and column spacing.
		/// </summary>
		public static string ArrowGridPadding => "ArrowGridPadding";
		public static string BaseGridPadding => "BaseGridPadding";
		public static string DefaultGridHeight => "DefaultGridHeight";
		public static string GridButtonCornerRadius => "GridButtonCornerRadius";
		public static string GridButtonHeightRequest => "GridButtonHeightRequest";
		public static string GridTemplateColumnSpacing => "GridTemplateColumnSpacing";
		public static string InfoGridMargin => "InfoGridMargin";
		public static string HeadingBaseBackIconPadding => "HeadingBaseBackIconPadding";
		public static string HeadingBaseTitleMargin => "HeadingBaseTitleMargin";
		public static string HeadingPageLeftMargin => "HeadingPageLeftMargin";
		public static string HeadingPageRightMargin => "HeadingPageRightMargin";
		public static string SpacerDefaultHeight => "SpacerDefaultHeight";

		/// <summary>
		/// The popup keys cover the outer margin, line height, corner radius and width, plus the
		/// padding, margin and height of an entry frame inside the popup.
		/// </summary>
		public static string PageMargin => "PageMargin";
		public static string PopupMargin => "PopupMargin";
		public static string PopupLineHeight => "PopupLineHeight";
		public static string PopupEntryFramePadding => "PopupEntryFramePadding";
		public static string PopupEntryFrameMargin => "PopupEntryFrameMargin";
		public static string PopupEntryFrameHeight => "PopupEntryFrameHeight";
		public static string PopupCornerRadius => "PopupCornerRadius";
		public static string PopupWidth => "PopupWidth";

		public static string SubHeaderMargin => "SubHeaderMargin";
		public static string SvgIconWidthRequest => "SvgIconWidthRequest";

		public static string WideButtonCornerRadius => "WideButtonCornerRadius";
		public static string WideButtonHeightRequest => "WideButtonHeightRequest";
		/// <summary>
		/// PageTitleFontSize is a font size key, but it lives in this class and not in BaseFonts,
		/// so look it up here.
		/// </summary>
		public static string PageTitleFontSize => "PageTitleFontSize";

		/// <summary>
		/// Unlike the expression-bodied members, this auto-property stores its string once, at type
		/// initialization; readers get the same value either way.
		/// </summary>
		public static string EntryFrameCornerRadius { get; } = "EntryFrameCornerRadius";
	}
}
