namespace Constants
{
	public static class AppSizeResources
	{
	}
}
