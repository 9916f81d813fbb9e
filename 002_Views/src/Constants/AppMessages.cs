namespace Constants
{
	public static class AppMessages
	{
		public static string UnitChanged => "UnitChanged";
		public static string PersonAdded => "PersonAdded";
	}
}
