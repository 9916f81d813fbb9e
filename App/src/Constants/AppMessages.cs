/*
 * MessagingCenter message names; AgePageViewModel listens for DateSelected to get the calendar
 * popup's date.
 */
namespace Constants
{
	public static class AppMessages
	{
		public static string UnitChanged => "UnitChanged";
		public static string PersonAdded => "PersonAdded";
		public static string DateSelected => "DateSelected";
		public static string MonthAndYearSelected => "MonthAndYearSelected";
	}
}
