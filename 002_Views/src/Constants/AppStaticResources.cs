namespace Constants
{
	public static class AppStaticResources
	{
	}
}
