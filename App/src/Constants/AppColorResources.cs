/*
 * Names of the colour resources that the theme service fills in. Views attach to them with
 * DynamicResource, as BaseCalculatorButton and UnitFrame do, so a theme change recolours them
 * without rebuilding. The value is the key itself, so a renamed member must keep its value equal
 * to its name.
 */
namespace Constants
{
	/// <summary>
	/// Resource keys set by AppThemeService. Each value equals its member name (pages use nameof).
	/// </summary>
	public static class AppColorResources
	{
		public static string AdaptiveLabelColor => "AdaptiveLabelColor";
		public static string AdaptiveOrange => "AdaptiveOrange";
		public static string BaseCalcBtnDigitBgColor => "BaseCalcBtnDigitBgColor";
		public static string BaseCalcBtnBorderColor => "BaseCalcBtnBorderColor";
		public static string BaseCalcBtnDigitTxtColor => "BaseCalcBtnDigitTxtColor";
		public static string BaseCalcBtnSpecialFunc1BgColor => "BaseCalcBtnSpecialFunc1BgColor";
		public static string BaseCalcBtnSpecialFunc2BgColor => "BaseCalcBtnSpecialFunc2BgColor";
		public static string BaseCalcBtnSpecialFunc2TxtColor => "BaseCalcBtnSpecialFunc2TxtColor";
		public static string CalendarTextColor => "CalendarTextColor";
		public static string MonthAndYearPickerBoxColor => "MonthAndYearPickerBoxColor";
		public static string EquationFrameBgColor => "EquationFrameBgColor";
		/// <summary>
		/// This key holds a blur style for material frames, not a colour, though it sits with the
		/// colour keys.
		/// </summary>
		public static string MaterialFrameBlurStyle => "MaterialFrameBlurStyle";
		public static string UnitFrameTextColor => "UnitFrameTextColor";
		public static string PopupBottomBtnsTextColor => "PopupBottomBtnsTextColor";
		public static string SearchBarBackgroundColor => "SearchBarBackgroundColor";
		public static string SearchBarCancelButtonColor => "SearchBarCancelButtonColor";
		public static string SearchBarPlaceholderColor => "SearchBarPlaceholderColor";
		public static string SearchBarTextColor => "SearchBarTextColor";
	}
}
