namespace Constants
{
	public static class AppMessages
	{
		public static string UnitChanged => "UnitChanged";
	}
}
