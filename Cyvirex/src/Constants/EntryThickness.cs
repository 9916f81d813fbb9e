/*
 * Returns the iOS or the Android thickness to match Device.RuntimePlatform; any other platform
 * gets 0.
 */
using Xamarin.Forms;

namespace Cyvirex.Constants
{
	public static class EntryThickness
	{
		public static int GetEntryThickness(int iosThickness, int androidThickness)
		{
			int thickness;

			switch (Device.RuntimePlatform)
			{
				case Device.iOS:
					thickness = iosThickness;
					break;

				case Device.Android:
					thickness = androidThickness;
					break;

				// Any runtime other than iOS and Android, such as UWP, lands here.
				default:
					thickness = 0;
					break;
			}

			return thickness;
		}
	}
}
