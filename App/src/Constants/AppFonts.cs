namespace Constants
{
	/// <summary>
	/// Font family resource keys, set by AppResourceService.
	/// </summary>
	public static class AppFonts
	{
		public static string DefaultRegular => "DefaultRegular";
		public static string DefaultMedium => "DefaultMedium";
		public static string DefaultBold => "DefaultBold";
	}
}
