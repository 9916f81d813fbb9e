/*
 * Gathers the string keys for theme colors, so callers look resources up through a named property
 * rather than a string literal. Each property returns a string equal to its own name. A key
 * matches only a resource stored under exactly that string, so changing a value without changing
 * the resource definition breaks the lookup. Keys are grouped by control area first, then text
 * colors, then platform accent colors.
 */
namespace Cyvirex.Constants
{
	public static class BaseColorResources
	{
		/// <summary>
		/// Icon tint keys for grid rows and for the welcome screen's chevron.
		/// </summary>
		public static string GridCheckIconColor => "GridCheckIconColor";
		public static string GridChevronRightIconColor => "GridChevronRightIconColor";
		public static string WelcomeChevronIconColor => "WelcomeChevronIconColor";

		/// <summary>
		/// Background and border keys for buttons in their base, enabled and tapped states,
		/// followed by surface keys for progress, entries, content blocks, pages and popups.
		/// </summary>
		public static string BaseButtonBackgroundColor => "BaseButtonBackgroundColor";
		public static string BaseButtonBorderColor => "BaseButtonBorderColor";
		public static string ButtonEnabledBackgroundColor => "ButtonEnabledBackgroundColor";
		public static string ButtonEnabledBorderColor => "ButtonEnabledBorderColor";
		public static string ButtonTappedBackgroundColor => "ButtonTappedBackgroundColor";
		public static string ButtonTappedBorderColor => "ButtonTappedBorderColor";
		public static string ProgressBGColor => "ProgressBGColor";
		/// <summary>
		/// ProgressFG and ProgressFGColor are two distinct keys; a resource stored under one is not
		/// found through the other.
		/// </summary>
		public static string ProgressFG => "ProgressFG";
		public static string EntryBackgroundColor => "EntryBackgroundColor";
		public static string EntryFrameBackgroundColor => "EntryFrameBackgroundColor";
		public static string EntryFrameBorderColor => "EntryFrameBorderColor";
		public static string ContentBlockFrameBackgroundColor => "ContentBlockFrameBackgroundColor";
		public static string ContentBlockFrameBorderColor => "ContentBlockFrameBorderColor";
		public static string ContentBlockLineColor => "ContentBlockLineColor";
		public static string ProgressFGColor => "ProgressFGColor";
		public static string ActivityFGColor => "ActivityFGColor";
		public static string ActivityTextColor => "ActivityTextColor";
		public static string GridTappedColor => "GridTappedColor";
		public static string PageHeaderTitleColor => "PageHeaderTitleColor";
		/// <summary>
		/// The popup keys cover the sheet and body backgrounds, the header, message and text
		/// colors, separators, and the cancel, delete and OK actions.
		/// </summary>
		public static string PageFooterUnselectedColor => "PageFooterUnselectedColor";
		public static string PageFooterSelectedColor => "PageFooterSelectedColor";
		public static string PageFooterBackgroundColor => "PageFooterBackgroundColor";
		public static string PageBackgroundColor => "PageBackgroundColor";
		/// <summary>
		/// IosPopupTheme sits among the popup color keys and is resolved the same way, by its exact
		/// name.
		/// </summary>
		public static string IosPopupTheme => "IosPopupTheme";
		public static string PopupBackgroundColor => "PopupBackgroundColor";
		public static string PopupButtonBackgroundColor => "PopupButtonBackgroundColor";
		public static string PopupCancelColor => "PopupCancelColor";
		public static string PopupDeleteColor => "PopupDeleteColor";
		public static string PopupHeaderTextColor => "PopupHeaderTextColor";
		public static string PopupMessageColor => "PopupMessageColor";
		public static string PopupOkColor => "PopupOkColor";
		public static string PopupSeparatorColor => "PopupSeparatorColor";
		public static string PopupSheetBackgroundColor => "PopupSheetBackgroundColor";
		public static string PopupTextColor => "PopupTextColor";
		/// <summary>
		/// Text and label color keys, covering buttons in each state, content blocks, entries,
		/// headers, links and lists.
		/// </summary>
		public static string BaseButtonTextColor => "BaseButtonTextColor";
		public static string ButtonDisabledTextColor => "ButtonDisabledTextColor";
		public static string ButtonEnabledTextColor => "ButtonEnabledTextColor";
		public static string ButtonLinkLabelColor => "ButtonLinkLabelColor";
		public static string ButtonTappedTextColor => "ButtonTappedTextColor";
		public static string ContentBlockHeaderTextColor => "ContentBlockHeaderTextColor";
		public static string ContentBlockLabelColor => "ContentBlockLabelColor";
		public static string EntryHeaderLabelTextColor => "EntryHeaderLabelTextColor";
		public static string EntryTextColor => "EntryTextColor";
		public static string HeaderTextColor => "HeaderTextColor";
		public static string InfoLabelColor => "InfoLabelColor";
		public static string LabelDisabledColor => "LabelDisabledColor";
		public static string LabelTextColor => "LabelTextColor";
		public static string LinkLabelColor => "LinkLabelColor";
		public static string LinkLabelDisabledColor => "LinkLabelDisabledColor";
		public static string LinkLabelImportantColor => "LinkLabelImportantColor";
		public static string ListColorText => "ListColorText";
		public static string SubHeaderTextColor => "SubHeaderTextColor";
		public static string TextColor => "TextColor";
		public static string ValueLabelColor => "ValueLabelColor";
		/// <summary>
		/// Keys for the navigation bar and the login and welcome pages; the welcome indicator has
		/// separate keys for its normal and selected states.
		/// </summary>
		public static string NavBarBackgroundColor => "NavBarBackgroundColor";
		public static string NavBarTextColor => "NavBarTextColor";
		public static string LoginPageButtonBorderColor => "LoginPageButtonBorderColor";
		public static string WelcomePageChevronColor => "WelcomePageChevronColor";
		public static string WelcomeIndicatorColor => "WelcomeIndicatorColor";
		public static string WelcomeSelectedIndicatorColor => "WelcomeSelectedIndicatorColor";

		/// <summary>
		/// Accent keys: one Android key and twelve iOS hue keys. BaseColors defines separate Light
		/// and Dark values for each hue, but each key here names only the hue.
		/// </summary>
		public static string AndroidPinkColor => "AndroidPinkColor";
		public static string IosRedColor => "IosRedColor";
		public static string IosOrangeColor => "IosOrangeColor";
		public static string IosYellowColor => "IosYellowColor";
		public static string IosGreenColor => "IosGreenColor";
		public static string IosMintColor => "IosMintColor";
		public static string IosTealColor => "IosTealColor";
		public static string IosCyanColor => "IosCyanColor";
		public static string IosBlueColor => "IosBlueColor";
		public static string IosIndigoColor => "IosIndigoColor";
		public static string IosPurpleColor => "IosPurpleColor";
		public static string IosPinkColor => "IosPinkColor";
		public static string IosBrownColor => "IosBrownColor";
	}
}
